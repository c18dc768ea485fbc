/*
 * Drives the player bull during a round. It wires the jump and pause HUD buttons, switches cameras
 * and animations for kick, eat, stand, jump and death, and asks the AudioScript on "HudCamera" for
 * sounds by integer code. Round state lives in StaticVariables statics. Update reads that state
 * every frame to run the mode-2 countdown, refresh score and health text, and start the death
 * sequence once health drops to zero. A jump reshapes and lightens the colliders of objects tagged
 * "heavyobjects" and "heavyobjects1", and a coroutine restores them after a fixed delay. Awake
 * resets StaticVariables and picks the bull texture from the static BullID.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Guarantees the CharacterController that Start fetches, whose center JumpAnimStart and
/// JumpAnimStop rewrite.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class ClickListeners : MonoBehaviour
{
	public TextMesh scoreText;
	public TextMesh healthText;
	public TextMesh timeText;
	public Transform player;
	public GameObject JumpButton;
	public GameObject pauseButton;
	public GameObject PauseObject;
	public GameObject Controls;
	public GameObject GameOverObj;
	public GameObject GameWinObj;
	public GameObject MainCamera;
	public GameObject SideCamera;
	/// <summary>
	/// Set by a moving jump and by StandButtonClickListener; cleared by JumpAnimStop and
	/// StandAnimStop.
	/// </summary>
	public bool isHorseAnimatingJumporRearUp = false;
	public bool isStandAnimRunning =false;
        /// <summary>
        /// Static, so the value chosen before loading the scene survives into Awake. 1, 2 and 3
        /// select textures Bull1, Bull2 and Bull3; any other value leaves the material as it is.
        /// </summary>
        public static int BullID = 1;

	CharacterController controller = null;
        /// <summary>
        /// Filled by startKickAnimation and read back by stopKickAnimation. If stop runs without a
        /// prior start, the camera moves to the zero vector.
        /// </summary>
        Vector3 mainCameraActualPosition;
        private AudioScript mAudioScript = null;


        void Awake()
        {
            // Brings the "gameplay" object's audio in line with the global sound setting.
            if (!StaticVariables.soundsEnabled)
            {
                GameObject.Find("gameplay").audio.Pause();
            }
            if (StaticVariables.soundsEnabled)
            {
                GameObject.Find("gameplay").audio.Play();
            }
            // Clears shared round state each time this object wakes, so values from the previous
            // round do not carry over.
            StaticVariables.resetValues();
            // The texture is applied to the first child, which needs a renderer.
            GameObject childObject = transform.GetChild(0).gameObject;
            if (BullID == 1)
            {
                childObject.transform.renderer.material.mainTexture = ((Texture)Resources.Load("Bull1", typeof(Texture)));
            }
            if (BullID == 2)
            {
                childObject.transform.renderer.material.mainTexture = ((Texture)Resources.Load("Bull2", typeof(Texture)));
            }
             if (BullID == 3)
            {
                childObject.transform.renderer.material.mainTexture = ((Texture)Resources.Load("Bull3", typeof(Texture)));
             }
        }
	void Start()
        {
            //Initial camera set
            controller = GetComponent<CharacterController>();
            MainCamera.SetActive(true);
            // Down and up events are handled separately. Jump down starts the jump and up clears
            // isJumpButton; pause down plays the click and up opens the pause menu.
            JumpButton.GetComponent<DialogButton>().TouchDown_Click_Event += JumButtonClickListener;
            JumpButton.GetComponent<DialogButton>().TouchUp_Click_Event += JumButtonUpClickListener;
            pauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += pauseButtonClickListener;
            pauseButton.GetComponent<DialogButton>().TouchUp_Click_Event += pauseButtonUpClickListener;
            // Every playMusic call in this class depends on this lookup, so a GameObject named
            // "HudCamera" must carry AudioScript. Code -1 then starts the looping background
            // music.
            mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
            mAudioScript.playMusic(-1);
	}

        public void startKickAnimation()
        {
            // Saves the current camera position before moving the camera to a fixed close-up for
            // the kick.
            mainCameraActualPosition = MainCamera.transform.localPosition;
            MainCamera.transform.localPosition = new Vector3(-0.03971412f, 2.996845f, -12.19978f);
            mAudioScript.playMusic(11);
        }

        public void stopKickAnimation()
        {
            MainCamera.transform.localPosition = mainCameraActualPosition;
            animation.Blend("BullIdle");
        }
        
        public void startEatingAnimation()
        {
            // The side camera replaces the main one while eating; stopEatingAnimation swaps them
            // back.
            MainCamera.SetActive(false);
            SideCamera.SetActive(true);
            mAudioScript.playMusic(2);
        }

        public void stopEatingAnimation()
        {
            MainCamera.SetActive(true);
            SideCamera.SetActive(false);
            animation.Blend("BullIdle");
        }
	
	//stop Stand animation with back foot animation
	public void StandAnimStop()
	{
            MainCamera.SetActive(true);
            isHorseAnimatingJumporRearUp = false;
	    isStandAnimRunning=false;
	    animation.Play("BullGrazing");

	}
	
	
	//call Stand with back Foot animation manually by clicking the Standonback foot button
	public void StandAnimStart()
	{
            // The main camera is turned off here and turned back on by StandAnimStop.
            MainCamera.SetActive(false);
            mAudioScript.playMusic(0);
	}

	public void JumpAnimStart()
	{
            animation.Stop();
	    // During the jump, heavyobjects drop to mass 1, lose gravity and get a box 40 tall centred
	    // at y 20.06; heavyobjects1 get a box 10 tall. JumpAnimStop restores mass 30000, gravity,
	    // and heights 13.98 and 3.320578, so any change here must be mirrored there.
	    GameObject[] heavyObjects = GameObject.FindGameObjectsWithTag("heavyobjects");
	    GameObject[] heavyObjects1 = GameObject.FindGameObjectsWithTag("heavyobjects1");
	    foreach (GameObject obj in heavyObjects)
	    {
	        obj.GetComponent<Rigidbody>().mass=1f; 
	        obj.GetComponent<BoxCollider>().center= new Vector3(0f,20.06f,0f);
	        obj.GetComponent<BoxCollider>().size=new Vector3(5.89f,40f,5.5f);
		    obj.GetComponent<Rigidbody>().useGravity=false;
	    }
	    
	    foreach (GameObject obj1 in heavyObjects1)
	    {
            obj1.GetComponent<BoxCollider>().center = new Vector3(-3.814697E-06f, 3.38f, 3.814697E-06f);
            obj1.GetComponent<BoxCollider>().size = new Vector3(2.936044f, 10f, 2.564155f);
            obj1.GetComponent<Rigidbody>().mass = 1f;
            obj1.GetComponent<Rigidbody>().useGravity = false;
        }
	    
	    // The Player-tagged box collider moves from x -1.069738 to 3.069738 and the controller
	    // centre from y -0.25 to 2.5; JumpAnimStop puts both back.
	    GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider>().center= new Vector3(3.069738f, 1.0985f, -0.94f);
	    controller.center=new Vector3(0.46f,2.5f,0.84f);

	    animation.Play("BullRodeo");
        // The jump sound comes from the AudioSource on a GameObject named "jump".
        GameObject.Find("jump").audio.Play();
	}
	
	public void JumpAnimStop()
	{
	    animation.Stop();
		isHorseAnimatingJumporRearUp = false;
		GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider>().center = new Vector3(-1.069738f, 1.0985f, -0.94f);
		controller.center = new Vector3(0.46f,-0.25f,0.84f);
		GameObject[] heavyObjects = GameObject.FindGameObjectsWithTag("heavyobjects");
	    GameObject[] heavyObjects1 = GameObject.FindGameObjectsWithTag("heavyobjects1");
        foreach (GameObject obj in heavyObjects)
        {
            obj.GetComponent<BoxCollider>().center = new Vector3(0f, 7f, 0f);
            obj.GetComponent<BoxCollider>().size = new Vector3(5.89f, 13.98f, 5.5f);
            obj.GetComponent<Rigidbody>().mass = 30000f;
            obj.GetComponent<Rigidbody>().useGravity = true;
        }

        foreach (GameObject obj1 in heavyObjects1)
        {
            obj1.GetComponent<BoxCollider>().center = new Vector3(-3.814697E-06f, 2.384186E-07f, 3.814697E-06f);
            obj1.GetComponent<BoxCollider>().size = new Vector3(2.936044f, 3.320578f, 2.564155f);
            obj1.GetComponent<Rigidbody>().mass = 30000f;
            obj1.GetComponent<Rigidbody>().useGravity = true;
        }


        // Clearing isBullJumping lets the next press start a new jump.
        StaticVariables.isBullJumping= false;
        StaticVariables.isJumpButtonPressed = false;
	    
	    // Resumes a looping run or idle animation depending on whether the bull is still moving.
	    if(StaticVariables.isHorseMoving)
	    {
		animation.Play("BullRunning");
		animation.wrapMode = WrapMode.Loop;
	    }
	    else
	    {
		animation.Play("BullIdle");
		animation.wrapMode = WrapMode.Loop;
	    }
	}

        public void StartIdleAnimation()
        {
            animation.Blend("BullIdle");
            mAudioScript.playMusic(12);
        }
	
	//jump button method
	public void JumButtonClickListener(GameObject Sender)
	{
	     // Moving jump: isBullJumping is set first, so further presses are ignored until stopjump
	     // calls JumpAnimStop 1.3 s later. The stationary branch never sets isBullJumping, so each
	     // unpaused press runs JumpAnimStart again and schedules its own 3-second stop.
	     if (!StaticVariables.isBullJumping && StaticVariables.isHorseMoving && !StaticVariables.game_Pause) // not jumping but moving  
	     {
            isHorseAnimatingJumporRearUp = true;
            // jump whole horse up
            StaticVariables.isBullJumping = true;
            StartCoroutine(stopjump());
			JumpAnimStart();
            StaticVariables.isJumpButtonPressed = true;
            
	     }
             else if (!StaticVariables.game_Pause && !StaticVariables.isBullJumping)
             {
                 JumpAnimStart();
                 StartCoroutine(stopjump1());
             }

         // Set on every press, even while paused or mid-jump; only the release handler clears it.
         StaticVariables.isJumpButton = true;
	}

    public void JumButtonUpClickListener(GameObject Sender)
    {
        StaticVariables.isJumpButton = false;
    }
	
	IEnumerator stopjump1()
	{
		// Stationary jumps last 3 s before JumpAnimStop runs.
		yield return new WaitForSeconds(3);
		//stop jump
		JumpAnimStop();
	}		
	
	IEnumerator stopjump()
	{
		// Moving jumps last 1.3 s before JumpAnimStop runs.
		yield return new WaitForSeconds(1.3f);
		//stop jump
		JumpAnimStop();
	}

        public void StandButtonClickListener(GameObject Sender)
        {
            // Starts only the charge animation and its flags; StandAnimStop is what clears them.
            if (!StaticVariables.game_Pause)
            {
                isHorseAnimatingJumporRearUp = true;
                isStandAnimRunning = true;
                animation.Stop();
                animation.Play("BullCharging");
            }


        }
	
	public void pauseButtonClickListener(GameObject Sender)
	{
            // The click sound plays only while the game is not already paused.
            if (!StaticVariables.game_Pause)
            {
                mAudioScript.playButtonClickSound();
            }
            
        }

        public void pauseButtonUpClickListener(GameObject Sender)
        {
            if (!StaticVariables.game_Pause)
            {
                // This branch only ever pauses. It shows the pause menu, sets game_Pause, pauses
                // gameplay audio when sounds are on, hides the controls, and makes the
                // interstitial call tagged "Pause".
                PauseObject.SetActive(true);
                StaticVariables.game_Pause = !StaticVariables.game_Pause;
                if (StaticVariables.game_Pause)
                {
                    if (StaticVariables.soundsEnabled)
                    {
                        GameObject.Find("gameplay").audio.Pause();
                    }
                }
                Controls.SetActive(false);

                PelderixAdSdk.MelrovikAds.getInterestitial("Pause");
            }
        }

        void Update()
        {
            // While paused, the animation is stopped and the "eat" audio paused on every frame.
            if (StaticVariables.game_Pause)
            {
                animation.Stop();
            }
            if (StaticVariables.game_Pause)
            {
                GameObject.Find("eat").audio.Pause();
            }
            if (StaticVariables.isHorseDead)
            {
                GameObject.Find("gameplay").audio.Pause();
            }
            // Mode 2 is timed. timefloat drops by deltaTime while unpaused, and timeInt is its
            // truncation. For example, 0.7 s left gives timeInt 0, which ends the round with under
            // one second still on the clock.
            if (StaticVariables.gameMode == 2)
            {
                if (!StaticVariables.game_Pause)
                {
                    if(StaticVariables.isHorseDead || StaticVariables.timeInt == 0)
                    {
                        GameObject.Find("gameplay").audio.Pause();
                    }
                    if (StaticVariables.game_Pause)
                    {
                        GameObject.Find("eat").audio.Pause();
                    }
                    StaticVariables.timefloat -= Time.deltaTime;
                    StaticVariables.timeInt = (int)StaticVariables.timefloat;
                }
                if (timeText)
                {
                    timeText.text = StaticVariables.timeInt + "";
                }
                // At zero the bull stops, the controls hide, game over shows, shared state resets,
                // and the "GamePlay" interstitial call is made.
                if (StaticVariables.timeInt == 0)
                {
                    animation.Stop();
                    Controls.SetActive(false);
                    GameOverObj.SetActive(true);
                    StaticVariables.resetValues();

                    PelderixAdSdk.MelrovikAds.getInterestitial("GamePlay");
                }
                // The win screen appears when hurdlecrossed equals exactly 15.
                if (StaticVariables.hurdlecrossed == 15)
                {
                    print("game win");
                    Controls.SetActive(false);
                    GameWinObj.SetActive(true);

                }
            }
            // Mode 2 shows score and health; mode 1 shows score only. The text is rewritten every
            // frame.
            if (scoreText && healthText && StaticVariables.gameMode == 2)
            {
                scoreText.text = StaticVariables.mScore + "";
                healthText.text = StaticVariables.mHealth + "";
            }
            else if (scoreText && StaticVariables.gameMode == 1)
            {
                scoreText.text = StaticVariables.mScore + "";
            }

            // The Android back key loads the "howtoplay" scene.
            if (Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
            {
                Application.LoadLevel("howtoplay");
            }

            // Space mirrors the on-screen jump button's down and up events.
            if (Input.GetKeyDown("space"))
            {
                JumButtonClickListener(JumpButton);
            }

            if (Input.GetKeyUp("space"))
            {
                JumButtonUpClickListener(JumpButton);
            }

            // isHorseDead makes this run only once. The death animation plays at 1.5x speed, and
            // after 1 s the gameover coroutine shows the game-over screen.
            if (StaticVariables.mHealth <= 0 && !StaticVariables.isHorseDead)
            {
                StaticVariables.isHorseDead = true;
                player.animation.Stop();
                player.animation.Play("BullDeath");
                player.animation["BullDeath"].speed = 1.5f;
                Controls.SetActive(false);
                StartCoroutine(gameover());
            }

        }
	
	/// <summary>
	/// Waits one second so the death animation can play before DeathAnimationEnd pauses the game.
	/// </summary>
	IEnumerator gameover()
	{
		yield return new WaitForSeconds(1f);
		print("gameover");
		DeathAnimationEnd();
		
	}

        public void DeathAnimationEnd()
        {
            GameOverObj.SetActive(true);
            StaticVariables.game_Pause = true;
            PelderixAdSdk.MelrovikAds.getInterestitial("GamePlay");
        }

        public void DeathAnimStart()
        {
          mAudioScript.playMusic(11);
        }
        public void snifAnimStart()
        {
            mAudioScript.playMusic(1);
        }

        public void lookingAroundAnimStart()
        {
            mAudioScript.playMusic(4);
        }

        public void HorseKickGroundAnimStart()
        {
            mAudioScript.playMusic(3);
        }

	void OnCollisionEnter(Collision collision) {
	  // Every collision requests the crash sound. AudioScript skips the request while crash is
	  // already playing, so rapid hits don't restart it.
	  mAudioScript.playMusic(9);
	  // OnCollisionEnter is called each time we hit another object.
	}
        
}
