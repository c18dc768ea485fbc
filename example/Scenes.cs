// Builds each scene's objects as the editor saved them: the objects that the scripts find by name
// or tag, the public fields set in the inspector, and the scripts attached.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Called by the scene manager when a scene loads. Each GameObject made here joins the loaded
	/// scene's objects, and no change is reported while this runs.
	/// </summary>
	public static void Build(string scene)
	{
		// Any other scene (howtoplay) is empty here.
		if (scene == "Loading")
		{
			new GameObject("Loading", typeof(LoadingScript));
		}
		else if (scene == "MainMenu")
		{
			MainMenu();
		}
		else if (scene == "ModeSelection")
		{
			ModeSelection();
		}
		else if (scene == "BULL simulator")
		{
			Gameplay();
		}
	}

	static void MainMenu()
	{
		GameObject hud = new GameObject("HudCamera", typeof(Camera), typeof(MainMenuScript));
		hud.GetComponent<MainMenuScript>().hudCamera = hud.camera;
		Sound("mm", 60, true);
		Sound("button", 0.2f, false);
		// Tappables stand 2 units apart on the x axis, with 1 by 1 colliders reaching 0.5 either
		// side, so a tap at one's position never hits another.
		Tappable("sound", 0, typeof(SpriteRenderer));
		Tappable("play", 2);
		Tappable("moreapps", 4);
		Tappable("rateus", 6);
		Tappable("FB", 8);
	}

	// The mode choice's own script is not among the game's files.
	static void ModeSelection()
	{
		GameObject hud = new GameObject("HudCamera", typeof(Camera), typeof(BullSelectionScript));
		hud.GetComponent<BullSelectionScript>().hudCamera = hud.camera;
		Tappable("bull1", 0);
		Tappable("bull2", 2);
		Tappable("bull3", 4);
	}

	static void Gameplay()
	{
		GameObject bull = new GameObject("bull", typeof(ClickListeners), typeof(CharacterController), typeof(BoxCollider), typeof(Animation));
		bull.tag = "Player";
		// The body becomes the bull's first child, reachable as GetChild(0).
		new GameObject("body", typeof(Renderer)).transform.parent = bull.transform;
		Sound("gameplay", 60, true);
		Sound("eat", 2, false);
		Sound("jump", 1, false);
		AudioScript audioScript = new GameObject("HudCamera", typeof(Camera), typeof(AudioScript)).GetComponent<AudioScript>();
		// Each public field that AudioScript declares itself gets a 2-second clip named after the
		// field.
		foreach (FieldInfo slot in typeof(AudioScript).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			slot.SetValue(audioScript, new AudioClip { name = slot.Name, length = 2 });
		}
		ClickListeners game = bull.GetComponent<ClickListeners>();
		game.player = bull.transform;
		game.MainCamera = new GameObject("MainCamera", typeof(Camera));
		game.MainCamera.transform.localPosition = new Vector3(0, 3, -10);
		// Hidden objects start inactive, so GameObject.Find, tag searches, the frame's behaviours
		// and taps all pass them over until they are shown.
		game.SideCamera = Hidden("SideCamera", typeof(Camera));
		game.Controls = new GameObject("Controls");
		game.JumpButton = Tappable("JumpButton", 0, typeof(DialogButton));
		game.pauseButton = Tappable("PauseButton", 2, typeof(DialogButton));
		// The assignment runs right to left, so the pause button is parented first and then the
		// jump button. Both are then hidden with Controls, and a tap no longer reaches them.
		game.JumpButton.transform.parent = game.pauseButton.transform.parent = game.Controls.transform;
		game.PauseObject = Hidden("PauseScreen");
		game.GameOverObj = Hidden("GameOver");
		game.GameWinObj = Hidden("GameWin");
		game.scoreText = Text("ScoreText");
		game.healthText = Text("HealthText");
		game.timeText = Text("TimeText");
		foreach (string tag in new[] { "heavyobjects", "heavyobjects1" })
		{
			GameObject obstacle = new GameObject(tag, typeof(Rigidbody), typeof(BoxCollider));
			obstacle.tag = tag;
			// Each obstacle's tag equals its name, so the scripts can find either one by tag.
			obstacle.GetComponent<Rigidbody>().mass = 30000;
		}
		// The renderer is disabled during the build, so no hidden line is printed for it.
		new GameObject("HealthBar", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
		new GameObject("Health", typeof(SpriteRenderer), typeof(DinoHealth)).GetComponent<SpriteRenderer>().enabled = false;
	}

	/// <summary>An object with a 2D collider, tagged with its name, that a tap at its position hits.</summary>
	static GameObject Tappable(string tag, float x, params Type[] parts)
	{
		// BoxCollider2D is added after the requested parts, and with its default 1 by 1 size it is
		// what a tap at the object's position hits.
		GameObject o = new GameObject(tag, [.. parts, typeof(BoxCollider2D)]);
		o.tag = tag;
		o.transform.localPosition = new Vector3(x, 0, 0);
		return o;
	}

	static void Sound(string name, float length, bool loop)
	{
		AudioSource source = new GameObject(name, typeof(AudioSource)).audio;
		source.clip = new AudioClip { name = name, length = length };
		source.loop = loop;
	}

	static GameObject Hidden(string name, params Type[] parts)
	{
		GameObject o = new GameObject(name, parts);
		o.SetActive(false);
		return o;
	}

	static TextMesh Text(string name) => new GameObject(name, typeof(TextMesh)).GetComponent<TextMesh>();
}
