/*
 * Runs the main menu. On start it sets up the ad SDK, restores the saved sound setting into
 * StaticVariables.soundsEnabled, matches the menu music and speaker sprite to it, and requests an
 * interstitial. Each frame it sends the back key to a native Android exit dialog. It also turns
 * taps, found by a zero-length 2D raycast from the HUD camera, into scene loads, external links or
 * a sound toggle saved in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GssAdSdk;

public class MainMenuScript : GSSNetworkHandlerDelegate
{

	public Camera hudCamera;
	public static bool sound;

	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;

	#region standard ads


	void Start()
	{
		initializeSDK();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (Application.platform == RuntimePlatform.Android) {
			// The native exit dialog object is created only on Android, and Update calls it only
			// under the same platform check, so other platforms never touch the unset field.
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity"); 
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");

		}
		// The saved key holds 0 for sound on and 1 for muted. A missing key reads as 0, so a first
		// launch starts with sound on; any other value leaves soundsEnabled as it was.
		int soundcheck = PlayerPrefs.GetInt ("sound");
		print(soundcheck+string.Empty);

		if (soundcheck == 1) {
			StaticVariables.soundsEnabled=false;
		}
		if (soundcheck == 0) {
			StaticVariables.soundsEnabled=true;
		}
		// Exactly one of the next two blocks runs: each pauses or plays the music object named mm
		// and swaps the speaker sprite to match.
		if (!StaticVariables.soundsEnabled) {


			GameObject music=GameObject.Find("mm");
			music.GetComponent<AudioSource>().audio.Pause();
			GameObject g= GameObject.Find("sound");
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			r.sprite=Resources.Load("mute",typeof(Sprite)) as Sprite;

		}
		if (StaticVariables.soundsEnabled) {

			GameObject music=GameObject.Find("mm");
			music.GetComponent<AudioSource>().audio.Play();
			GameObject g= GameObject.Find("sound");
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			r.sprite=Resources.Load("sound",typeof(Sprite)) as Sprite;

		}

	
		callAds();

	}


	void Update()
	{
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{

			if (Application.platform == RuntimePlatform.Android) {

				if (Utils.isInternetConnected ()) {
					exitClassObject.Call ("ShowExitDialog");
				}

				else {
					exitClassObject.Call ("ShowExitDialog");
				}
			}



		}
		
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit2D hit =
				Physics2D.Raycast (hudCamera.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			if (hit) {



				if (hit.collider.tag.ToString () == "play") {
				
					GameObject.Find("button").GetComponent<AudioSource>().audio.Play();
				Application.LoadLevel("ModeSelection");

				} else if (hit.collider.tag.ToString () == "moreapps") {
					Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);

					Debug.Log ("moreapps");
					GameObject.Find("button").GetComponent<AudioSource>().audio.Play();

				} else if (hit.collider.tag.ToString () == "rateus") {
					
					Application.OpenURL("https://play.google.com/store/apps/details?id="+AdNetworkID_Android.PACKAGE_NAME);
					
					Debug.Log ("rateus");
					GameObject.Find("button").GetComponent<AudioSource>().audio.Play();
					
				} else if (hit.collider.tag.ToString () == "FB") {

					Application.OpenURL("https://www.facebook.com/examplegamestudio");
					GameObject.Find("button").GetComponent<AudioSource>().audio.Play();
					Debug.Log ("FB");
				} 

				else if (hit.collider.tag.ToString () == "sound") {

				
					// Flips between the two stored values: 0 becomes 1 (music paused, mute sprite)
					// and 1 becomes 0 (music playing, sound sprite). Any other stored value
					// changes nothing.
					int soundChk = PlayerPrefs.GetInt("sound");
				
				if(soundChk == 0)
				{
					PlayerPrefs.SetInt("sound",1);
					sound = false;
					StaticVariables.soundsEnabled=false;
					
					GameObject mm= GameObject.Find("mm");
					mm.GetComponent<AudioSource>().audio.Pause();
					GameObject g= GameObject.Find("sound");
					SpriteRenderer r = g.GetComponent<SpriteRenderer>();
					r.sprite=Resources.Load("mute",typeof(Sprite)) as Sprite;
					Debug.Log ("mute");

				}
				else if(soundChk == 1)
				{
					PlayerPrefs.SetInt("sound",0);
					sound = true;
					StaticVariables.soundsEnabled=true;

					GameObject mm= GameObject.Find("mm");
					mm.GetComponent<AudioSource>().audio.Play();
					GameObject g= GameObject.Find("sound");
					SpriteRenderer r = g.GetComponent<SpriteRenderer>();
					r.sprite=Resources.Load("sound",typeof(Sprite)) as Sprite;
					Debug.Log ("sound");

				}

				}
				else {
					Debug.Log ("no object clicked");
				}
			} 

		}

	}

	/// <summary>
	/// Called back through the NetworkHandler built in initializeSDK. On failure the ad SDK is
	/// initialised with null in place of the fetched data.
	/// </summary>
	public override void NetworkCallFailure(string errorMsg)
	{
		TenlogixAds.init(null);
	}

	public override void NetworkCallSuccess(string data)
	{
		TenlogixAds.init(data);
	}

	void OnApplicationQuit()
	
	{
		
		TenlogixAds.onApplicationQuit();
		
	}
	void onApplicationPause(bool isPaused)
	{
	}
	
	void onApplicationResume(bool isPaused)
	{
	}
	
	void initializeSDK()
	{
		// The guard stops a later visit to the menu from configuring the SDK again. This object is
		// passed in as the delegate that receives the network result.
		if (!TenlogixAds.tenlogixAdsSdk_initialized)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			NetworkHandler inNetworkHandler = new NetworkHandler(this);
			TenlogixAds.setConfig(false, "com.hg.crazy.bull.simulation", "Angry Bull Attack Sim 3D", "3", inNetworkHandler);
			
			
		}
		
	}


	void callAds()

	{
			
		// Start calls this after initializeSDK, so the SDK is configured before the interstitial
		// is requested.
		TenlogixAds.getInterestitial("GamePlay1");
		
	}


	#endregion


}
