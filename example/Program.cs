// The example host: does the editor's and the player's part for the game's scripts on the engine
// stand-in. It builds each scene (Scenes), runs frames and takes one typed command a line until
// the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>Every frame is this long, in seconds.</summary>
	const float step = 0.05f;

	/// <summary>
	/// Reads one command a line from standard input until it ends (ReadLine returns null), then
	/// lets every object of the loaded scene receive OnApplicationQuit.
	/// </summary>
	public static void Main()
	{
		Start("Loading");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
		SceneManager.Quit();
	}

	/// <summary>The first frame loads the scene.</summary>
	public static void Start(string scene)
	{
		// With the invariant culture, float.Parse in wait and Convert.ChangeType in set read a dot
		// as the decimal point, and printed numbers use dots, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		SceneManager.build = Scenes.Build;
		Application.LoadLevel(scene);
		// LoadLevel only records the scene name. This zero-length frame ends by building the scene
		// and calling Awake, so Start and the first Update come with the first frame a command
		// runs.
		SceneManager.Frame(0);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		// The second word names an object by tag or name. The first match in creation order wins,
		// and hidden objects are found too, unlike GameObject.Find.
		GameObject target = words.Length > 1 ? SceneManager.objects.FirstOrDefault(o => o.tag == words[1] || o.name == words[1]) : null;
		try
		{
			switch (command)
			{
				// The mouse is put on the object and held for one frame, then released for one.
				// The first frame raises OnMouseDown on the object the 2D ray hits there, and the
				// second raises OnMouseUp on that same object.
				case "tap" when target != null:
					Input.mousePosition = target.transform.localPosition;
					Input.mouseHeld = true;
					SceneManager.Frame(step);
					Input.mouseHeld = false;
					SceneManager.Frame(step);
					break;
				case "key" when words.Length == 2:
					Input.keysHeld.Add(words[1]);
					SceneManager.Frame(step);
					Input.keysHeld.Remove(words[1]);
					SceneManager.Frame(step);
					break;
				case "wait" when words.Length == 2:
					// The time is rounded to whole frames. Wait 1 gives 1 / 0.05 = 20 frames, wait
					// 0.01 rounds 0.2 to 0 and runs none, and a negative time runs none.
					for (int frames = (int)Math.Round(float.Parse(words[1]) / step); frames > 0; frames--)
					{
						SceneManager.Frame(step);
					}
					break;
				case "send" when target != null && words.Length > 2:
					target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
					break;
				// Only public static fields of StaticVariables can be set, from text converted to
				// the field's type, as in set gameMode 2. An unknown field name falls to the
				// unknown case.
				case "set" when words.Length == 3 && typeof(StaticVariables).GetField(words[1]) is FieldInfo field:
					field.SetValue(null, Convert.ChangeType(words[2], field.FieldType));
					break;
				case "platform" when words.Length == 2:
					Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
					break;
				case "show" when words.Length == 2:
					Show(words[1], target);
					break;
				default:
					Console.WriteLine("unknown command or name: " + line);
					break;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException)
		{
			// Only these parsing and conversion errors are caught here. Exceptions inside scripts
			// are already caught and logged where the scene manager calls them.
			Console.WriteLine("bad value: " + line);
		}
	}

	/// <summary>Prints the object of that tag or name, the stored preference and the game state of that name.</summary>
	static void Show(string name, GameObject target)
	{
		FieldInfo field = typeof(StaticVariables).GetField(name);
		// Unknown is printed only when no object, field or stored key has the name. Each of these
		// that does have the name prints its own line below.
		if (target == null && field == null && !PlayerPrefs.HasKey(name))
		{
			Console.WriteLine("unknown name: " + name);
		}
		if (target != null)
		{
			List<string> parts = new List<string> { target.activeInHierarchy ? "shown" : "hidden" };
			parts.Add("position " + target.transform.localPosition + " scale " + target.transform.localScale);
			if (target.GetComponent<TextMesh>() is TextMesh text)
			{
				parts.Add("text " + text.text);
			}
			// SpriteRenderer derives from Renderer, so it is tested first. Otherwise a sprite
			// object would be reported by its material's texture.
			if (target.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
			{
				parts.Add("sprite " + sprite.sprite?.name + (sprite.enabled ? " on" : " off"));
			}
			else if (target.GetComponent<Renderer>() is Renderer renderer)
			{
				parts.Add("texture " + renderer.material.mainTexture?.name);
			}
			if (target.GetComponent<BoxCollider>() is BoxCollider box)
			{
				parts.Add("collider centre " + box.center + " size " + box.size);
			}
			if (target.GetComponent<CharacterController>() is CharacterController controller)
			{
				parts.Add("controller centre " + controller.center);
			}
			if (target.GetComponent<Rigidbody>() is Rigidbody body)
			{
				parts.Add("mass " + body.mass + " gravity " + body.useGravity);
			}
			if (target.GetComponent<Animation>() is Animation animation)
			{
				parts.Add(animation.current == null ? "animation stopped"
					: "animation " + animation.current + " speed " + animation[animation.current].speed + " " + animation.wrapMode);
			}
			if (target.GetComponent<MonoBehaviour>() is MonoBehaviour script)
			{
				// Only the object's first behaviour is shown, with the public fields it declares
				// itself whose types are primitive, such as int, float or bool. Strings and
				// references are left out.
				foreach (FieldInfo value in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(f => f.FieldType.IsPrimitive))
				{
					parts.Add(value.Name + " " + value.GetValue(script));
				}
			}
			if (target.audio is AudioSource source)
			{
				parts.Add("sound " + source.clip?.name + (source.isPlaying ? " playing" : " not playing"));
			}
			Console.WriteLine(name + ": " + string.Join(", ", parts));
		}
		if (PlayerPrefs.HasKey(name))
		{
			Console.WriteLine("stored " + name + " = " + PlayerPrefs.GetInt(name));
		}
		if (field != null)
		{
			Console.WriteLine(name + " = " + field.GetValue(null));
		}
	}
}
