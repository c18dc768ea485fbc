/*
 * Runs the example game host under xUnit and checks what it logs and how its scene objects change.
 * Session.Start resets the static game state, captures Console output and opens a scene. Tests
 * then feed text commands through Program.Run and assert on the captured log or on components
 * found by object name. Statics, PlayerPrefs and the console writer are shared by every test, so
 * the assembly attribute runs tests one at a time. MenuTests cover loading, the menu, sound, the
 * back key and ads; GameplayTests cover jumping, pausing, timed rounds, death, animation events,
 * sounds and the health bar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GssAdSdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example host afresh on a scene and drives it with the host's own commands.</summary>
public abstract class Session
{
	/// <summary>
	/// xUnit creates a new class instance for each test, so each test starts with an empty log
	/// holding only its own lines.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// storedSound is written to the "sound" preference before the scene starts, so menu code reads
	/// it as the saved choice. The tests show 0 means sound on, 1 means muted, and any other value
	/// leaves the flags alone. Every static is reset here because earlier tests may have changed
	/// it.
	/// </summary>
	protected void Start(string scene, int storedSound = 0)
	{
		// Output must be redirected before Program.Start so the scene's start-up lines, such as
		// the ads config, reach Out.
		Console.SetOut(output);
		StaticVariables.soundsEnabled = true;
		StaticVariables.gameMode = 1;
		PlayerPrefs.SetInt("sound", storedSound);
		// Cleared so each test registers the ad SDK afresh. Within one test the flag stays set,
		// which is why a second menu visit logs no second config line.
		TenlogixAds.tenlogixAdsSdk_initialized = false;
		// A non-Android platform keeps the back-key paths off until a test issues "platform
		// Android".
		Application.platform = RuntimePlatform.LinuxPlayer;
		// Zero lets the loading test see the scene switch it to SleepTimeout.NeverSleep.
		Screen.sleepTimeout = 0;
		ClickListeners.BullID = 1;
		Program.Start(scene);
		Run("wait 0.05");
	}

	/// <summary>
	/// Unlike Start, Load resets nothing, so statics and PlayerPrefs carry across the reload; the
	/// sound and ad tests depend on this. The 0.1 s wait lets the new scene's start code run before
	/// any assertions.
	/// </summary>
	protected void Load(string scene)
	{
		Application.LoadLevel(scene);
		Run("wait 0.1");
	}

	/// <summary>
	/// Commands run strictly in the given order, so a "wait" between two inputs spaces them apart
	/// in game time.
	/// </summary>
	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command);
		}
	}

	protected string Out => output.ToString();
	/// <summary>
	/// Count matches whole lines, so a line "interstitial GamePlay1" is not counted as
	/// "interstitial GamePlay".
	/// </summary>
	protected int Count(string line) => Out.Split('\n').Count(l => l == line);
	/// <summary>
	/// Objects are looked up by name alone, so each name a test checks must be unique in the loaded
	/// scene.
	/// </summary>
	protected static GameObject Find(string name) => SceneManager.objects.Find(o => o.name == name);
	protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
}

public class MenuTests : Session
{
	[Fact]
	public void LoadingScreenOpensTheMenuAfterFourSeconds()
	{
		Start("Loading");
		// Together with Start's 0.05 s, this reaches 3.95 s with the menu not yet loaded; the next
		// wait reaches 4.15 s, so the switch falls between the two.
		Run("wait 3.9");
		Assert.DoesNotContain("load MainMenu", Out);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Run("wait 0.2");
		Assert.Contains("load MainMenu", Out);
	}

	[Fact]
	public void MenuStartRegistersAdsPlaysMusicAndRequestsAnInterstitial()
	{
		Start("MainMenu");
		// Checks that the config line and the no-data initialisation line appear together, in this
		// order.
		Assert.Contains("ads config com.hg.crazy.bull.simulation 3\nads initialized without data\n", Out);
		Assert.True(StaticVariables.soundsEnabled);
		Assert.True(Get<AudioSource>("mm").isPlaying);
		Assert.Equal("sound", Get<SpriteRenderer>("sound").sprite.name);
		Assert.Contains("interstitial GamePlay1", Out);
	}

	[Fact]
	public void StoredMuteSilencesTheMenu()
	{
		Start("MainMenu", 1);
		Assert.False(StaticVariables.soundsEnabled);
		Assert.Contains("sound mm paused", Out);
		Assert.Equal("mute", Get<SpriteRenderer>("sound").sprite.name);
	}

	[Fact]
	public void StoredSoundFlagOtherThanZeroOrOneChangesNothing()
	{
		// A stored 5 is neither on nor muted: the hand-set false survives a reload and a tap, and
		// the preference stays 5.
		Start("MainMenu", 5);
		Run("set soundsEnabled false");
		Load("MainMenu");
		Run("tap sound");
		Assert.False(StaticVariables.soundsEnabled);
		Assert.Equal(5, PlayerPrefs.GetInt("sound"));
		Assert.Equal("mute", Get<SpriteRenderer>("sound").sprite.name);
	}

	[Fact]
	public void MenuTapsOpenPagesAndStartTheGame()
	{
		Start("MainMenu");
		Run("tap moreapps", "tap rateus", "tap FB", "tap play");
		Assert.Contains("open " + AdNetworkID_Android.MORE_APPS_URL, Out);
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.hg.crazy.bull.simulation", Out);
		Assert.Contains("open https://www.facebook.com/examplegamestudio", Out);
		// Each of the four taps plays the button sound once.
		Assert.Equal(4, Count("sound button playing"));
		Assert.Contains("load ModeSelection", Out);
	}

	[Fact]
	public void SoundToggleFlipsTheStoredFlagAndHoldsOnReturn()
	{
		Start("MainMenu");
		// The first tap stores 1 and mutes, and the reload keeps it. The second tap stores 0 and
		// restarts the menu music.
		Run("tap sound");
		Load("MainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(StaticVariables.soundsEnabled);
		Assert.False(Get<AudioSource>("mm").isPlaying);
		Assert.Equal("mute", Get<SpriteRenderer>("sound").sprite.name);
		Run("tap sound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(StaticVariables.soundsEnabled);
		Assert.True(Get<AudioSource>("mm").isPlaying);
		Assert.Equal("sound", Get<SpriteRenderer>("sound").sprite.name);
	}

	[Fact]
	public void AndroidBackKeyShowsTheExitDialogAndLeavesGameplay()
	{
		Start("Loading");
		// After 4.1 s the menu has loaded, so escape runs there. The dialog instance is fetched
		// before CreateExitDialog is called.
		Run("platform Android", "wait 4.1", "key escape");
		Assert.Contains("android com.unity.exitdialog.MainActivity.instance\nandroid com.unity.exitdialog.MainActivity.CreateExitDialog\n", Out);
		Assert.Contains("android com.unity.exitdialog.MainActivity.ShowExitDialog", Out);
		Load("BULL simulator");
		// In gameplay the same key loads the how-to-play scene instead of the dialog.
		Run("key escape");
		Assert.Contains("load howtoplay", Out);
	}

	[Fact]
	public void BackKeyDoesNothingOffAndroid()
	{
		Start("MainMenu");
		Run("key escape");
		Load("BULL simulator");
		Run("key escape");
		Assert.DoesNotContain("android", Out);
		Assert.DoesNotContain("howtoplay", Out);
	}

	[Fact]
	public void QuitReachesTheAdSdk()
	{
		Start("MainMenu");
		SceneManager.Quit();
		Assert.Contains("ads quit", Out);
	}

	[Fact]
	public void AdConfigIsRegisteredOnlyOnceAcrossMenuVisits()
	{
		Start("MainMenu");
		Load("MainMenu");
		// The config is registered once, but an interstitial is requested on each of the two
		// visits.
		Assert.Equal(1, Count("ads config com.hg.crazy.bull.simulation 3"));
		Assert.Equal(2, Count("interstitial GamePlay1"));
	}

	[Fact]
	public void ChosenBullsTextureReachesTheGameplay()
	{
		Start("ModeSelection");
		Run("tap bull2");
		Assert.Contains("load BULL simulator", Out);
		Assert.Equal("Bull2", Get<Renderer>("body").material.mainTexture.name);
	}
}

public class GameplayTests : Session
{
	[Fact]
	public void GameplayStartPlaysMusicAndResetsTheRound()
	{
		// Stale values are set before the scene starts, to show that gameplay start resets the
		// score and unpauses.
		StaticVariables.mScore = 9;
		StaticVariables.game_Pause = true;
		Start("BULL simulator");
		Assert.Equal(0, StaticVariables.mScore);
		Assert.False(StaticVariables.game_Pause);
		Assert.True(Get<AudioSource>("gameplay").isPlaying);
		Assert.Contains("sound bgMusic playing", Out);
	}

	[Fact]
	public void StandingJumpLiftsObstaclesForThreeSeconds()
	{
		Start("BULL simulator");
		// A jump from standing makes obstacles light (mass 1, no gravity) and enlarges colliders.
		// At 2.8 s they are still light; by 3.0 s the mass is back to 30000 and the bull idles on
		// a loop.
		Run("tap JumpButton");
		Assert.Equal(1f, Get<Rigidbody>("heavyobjects").mass);
		Assert.False(Get<Rigidbody>("heavyobjects1").useGravity);
		Assert.Equal(40f, Get<BoxCollider>("heavyobjects").size.y);
		Assert.Equal(3.069738f, Get<BoxCollider>("bull").center.x);
		Assert.Equal(2.5f, Get<CharacterController>("bull").center.y);
		Assert.Contains("bull plays BullRodeo\nsound jump playing\n", Out);
		Run("wait 2.8");
		Assert.Equal(1f, Get<Rigidbody>("heavyobjects").mass);
		Run("wait 0.2");
		Assert.Equal(30000f, Get<Rigidbody>("heavyobjects1").mass);
		Assert.True(Get<Rigidbody>("heavyobjects").useGravity);
		Assert.Equal(13.98f, Get<BoxCollider>("heavyobjects").size.y);
		Assert.Equal(-0.25f, Get<CharacterController>("bull").center.y);
		Assert.Equal("BullIdle", Get<Animation>("bull").current);
		Assert.Equal(WrapMode.Loop, Get<Animation>("bull").wrapMode);
	}

	[Fact]
	public void MovingJumpEndsAfterOnePointThreeSecondsInARun()
	{
		Start("BULL simulator");
		// While moving, the jump is still on at 1.1 s and over by 1.3 s.
		Run("set isHorseMoving true", "tap JumpButton", "wait 1.1");
		Assert.True(StaticVariables.isBullJumping);
		Run("wait 0.2");
		Assert.False(StaticVariables.isBullJumping);
		Assert.Equal(30000f, Get<Rigidbody>("heavyobjects").mass);
		Assert.Equal("BullRunning", Get<Animation>("bull").current);
		// The second space comes 0.4 s into the first space's jump and starts nothing. Two rodeo
		// lines, from the tap and the first space, confirm it. 1.2 s after the first space the
		// jump has ended.
		Run("key space", "wait 0.4", "key space", "wait 0.8");
		Assert.Equal(2, Count("bull plays BullRodeo"));
		Assert.False(StaticVariables.isBullJumping);
		Run("key space", "wait 1.1");
		Assert.True(StaticVariables.isBullJumping);
	}

	[Fact]
	public void NoJumpWhilePaused()
	{
		Start("BULL simulator");
		// While paused, neither the button nor the key starts a jump or lightens obstacles.
		Run("set game_Pause true", "tap JumpButton", "key space");
		Assert.DoesNotContain("BullRodeo", Out);
		Assert.Equal(30000f, Get<Rigidbody>("heavyobjects").mass);
	}

	[Fact]
	public void PauseButtonShowsThePauseScreen()
	{
		Start("BULL simulator");
		// The idle event runs first so that pausing has a clip and the eat sound to stop.
		Run("send bull StartIdleAnimation", "tap PauseButton");
		Assert.Contains("sound buttonClick playing", Out);
		Assert.True(Find("PauseScreen").activeInHierarchy);
		Assert.False(Find("Controls").activeInHierarchy);
		Assert.False(Get<AudioSource>("gameplay").isPlaying);
		Assert.Contains("interstitial Pause", Out);
		Assert.Null(Get<Animation>("bull").current);
		Assert.Contains("sound eat paused", Out);
	}

	[Fact]
	public void TimedRoundEndsInGameOverAtZero()
	{
		Start("BULL simulator");
		// With 1.5 s left, 0.2 s later the display reads 1. At 0.6 s the timer has crossed zero:
		// game over shows and timefloat is reset above 59.
		Run("set gameMode 2", "set timefloat 1.5", "wait 0.2");
		Assert.Equal("1", Get<TextMesh>("TimeText").text);
		Assert.Equal("0", Get<TextMesh>("ScoreText").text);
		Assert.Equal("100", Get<TextMesh>("HealthText").text);
		Run("wait 0.4");
		Assert.True(Find("GameOver").activeInHierarchy);
		Assert.False(Find("Controls").activeInHierarchy);
		Assert.True(StaticVariables.timefloat > 59);
		Assert.Contains("interstitial GamePlay", Out);
	}

	[Fact]
	public void TimedCountdownStandsStillWhilePaused()
	{
		Start("BULL simulator");
		// Once paused, the countdown stops and the display stays at 58.
		Run("set gameMode 2", "wait 1.5", "set game_Pause true");
		float left = StaticVariables.timefloat;
		Run("wait 1");
		Assert.Equal(left, StaticVariables.timefloat);
		Assert.Equal("58", Get<TextMesh>("TimeText").text);
	}

	[Fact]
	public void TimedWinNeedsExactlyFifteenHurdles()
	{
		Start("BULL simulator");
		// 16 hurdles does not win; only exactly 15 shows GameWin.
		Run("set gameMode 2", "set hurdlecrossed 16", "wait 0.1");
		Assert.False(Find("GameWin").activeInHierarchy);
		Run("set hurdlecrossed 15", "wait 0.1");
		Assert.True(Find("GameWin").activeInHierarchy);
		Assert.False(Find("Controls").activeInHierarchy);
	}

	[Fact]
	public void ScoreModeShowsTheScoreAlone()
	{
		Start("BULL simulator");
		// Start sets gameMode 1, which shows the score but leaves health text unset.
		Run("set mScore 7", "wait 0.1");
		Assert.Equal("7", Get<TextMesh>("ScoreText").text);
		Assert.Null(Get<TextMesh>("HealthText").text);
	}

	[Fact]
	public void DeathPlaysOnceThenShowsGameOver()
	{
		Start("BULL simulator");
		// At zero health the death clip plays at 1.5 speed, and controls and music stop at once.
		// GameOver and pause follow one second later, with a single death clip and a single
		// interstitial.
		Run("set mHealth 0", "wait 0.1");
		Animation animation = Get<Animation>("bull");
		Assert.Equal("BullDeath", animation.current);
		Assert.Equal(1.5f, animation["BullDeath"].speed);
		Assert.False(Find("Controls").activeInHierarchy);
		Assert.False(Get<AudioSource>("gameplay").isPlaying);
		Assert.False(Find("GameOver").activeInHierarchy);
		Run("wait 1");
		Assert.True(Find("GameOver").activeInHierarchy);
		Assert.True(StaticVariables.game_Pause);
		Run("wait 1");
		Assert.Equal(1, Count("bull plays BullDeath"));
		Assert.Equal(1, Count("interstitial GamePlay"));
	}

	[Fact]
	public void AnimationEventsMoveCamerasAndPlaySounds()
	{
		Start("BULL simulator");
		Transform mainCamera = Find("MainCamera").transform;
		// The kick pulls the main camera back to z -12.19978, and stopping returns it to -10.
		Run("send bull startKickAnimation");
		Assert.Equal(-12.19978f, mainCamera.localPosition.z);
		Run("send bull stopKickAnimation");
		Assert.Equal(-10f, mainCamera.localPosition.z);
		Assert.Contains("sound backLegClip playing\nbull blends to BullIdle\n", Out);
		Run("send bull startEatingAnimation");
		Assert.True(Find("SideCamera").activeInHierarchy);
		Assert.False(Find("MainCamera").activeInHierarchy);
		Run("send bull stopEatingAnimation", "send bull StandAnimStart");
		Assert.False(Find("SideCamera").activeInHierarchy);
		Assert.False(Find("MainCamera").activeInHierarchy);
		Run("send bull StandAnimStop");
		Assert.True(Find("MainCamera").activeInHierarchy);
		Assert.Equal("BullGrazing", Get<Animation>("bull").current);
		// Each of these events plays its clip, and one of them plays the back-leg sound a second
		// time. The charge listener leaves the bull on BullCharging.
		Run("send bull StartIdleAnimation", "send bull DeathAnimStart", "send bull snifAnimStart",
			"send bull lookingAroundAnimStart", "send bull HorseKickGroundAnimStart", "send bull StandButtonClickListener");
		foreach (string clip in new[] { "eatingClip", "horseStandClip", "breathingClip", "SniffClip", "lookAroundClip", "kickGroundClip" })
		{
			Assert.Contains("sound " + clip + " playing", Out);
		}
		Assert.Equal(2, Count("sound backLegClip playing"));
		Assert.Equal("BullCharging", Get<Animation>("bull").current);
	}

	[Fact]
	public void ChargeWaitsWhilePausedAndCrashDoesNotRestart()
	{
		Start("BULL simulator");
		// While paused, the charge does not start. Two collisions produce a single crash sound.
		Run("set game_Pause true", "send bull StandButtonClickListener", "send bull OnCollisionEnter", "send bull OnCollisionEnter");
		Assert.DoesNotContain("BullCharging", Out);
		Assert.Equal(1, Count("sound crashClip playing"));
	}

	[Fact]
	public void EachSoundCodePlaysItsClip()
	{
		Start("BULL simulator");
		// Code 10 is left out of the map, so it is not exercised.
		Dictionary<int, string> clips = new Dictionary<int, string>
		{
			{ 0, "horseStandClip" }, { 1, "SniffClip" }, { 2, "eatingClip" }, { 3, "kickGroundClip" }, { 4, "lookAroundClip" },
			{ 5, "trotClip" }, { 6, "walkClip" }, { 7, "runClip" }, { 8, "singleWheenClip" }, { 9, "crashClip" },
			{ 11, "backLegClip" }, { 12, "breathingClip" }
		};
		foreach (KeyValuePair<int, string> code in clips)
		{
			Run("send HudCamera playMusic " + code.Key);
			// EndsWith checks that the clip is the last line logged for each code.
			Assert.EndsWith("sound " + code.Value + " playing\n", Out);
		}
	}

	[Fact]
	public void SoundsOffSilenceEverythingAndMinusTwoStopsTheMusic()
	{
		Start("BULL simulator");
		// With sounds on, code -2 stops nothing.
		Run("send HudCamera playMusic -2");
		Assert.DoesNotContain("stopped", Out);
		// With sounds off, code 9 and the button click stay silent, but -2 still stops bgMusic.
		Run("set soundsEnabled false", "send HudCamera playMusic 9", "send HudCamera playButtonClickSound", "send HudCamera playMusic -2");
		Assert.DoesNotContain("crashClip", Out);
		Assert.DoesNotContain("buttonClick", Out);
		Assert.Contains("sound bgMusic stopped", Out);
		// After reloading with sounds off, the music stays off; only the first start logged it
		// playing.
		Load("BULL simulator");
		Assert.False(Get<AudioSource>("gameplay").isPlaying);
		Assert.Equal(1, Count("sound bgMusic playing"));
	}

	[Fact]
	public void HealthBarShrinksThenHides()
	{
		Start("BULL simulator");
		// One hit scales the bar to 0.8 on x, and the health field reads 0. After one more second
		// both renderers hide.
		Run("send Health reduceHealth 1");
		Assert.True(Get<SpriteRenderer>("HealthBar").enabled);
		Assert.True(Get<SpriteRenderer>("Health").enabled);
		Assert.Equal(0.8f, Find("Health").transform.localScale.x, 3);
		Assert.Equal(0, Get<DinoHealth>("Health").health);
		Run("wait 1");
		Assert.False(Get<SpriteRenderer>("HealthBar").enabled);
		Assert.False(Get<SpriteRenderer>("Health").enabled);
	}

	[Fact]
	public void HealthBarNeverShrinksBelowZero()
	{
		Start("BULL simulator");
		// If every hit removed 0.2 like the first, five hits would reach zero; the sixth leaves
		// the scale at 0, not -0.2.
		for (int hit = 0; hit < 6; hit++)
		{
			Run("send Health reduceHealth 1");
		}
		Assert.Equal(0f, Find("Health").transform.localScale.x);
	}
}
