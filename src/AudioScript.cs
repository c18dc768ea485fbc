/*
 * Builds one AudioSource per Inspector-assigned clip on this GameObject during Awake, then plays
 * them by integer code through playMusic, with playButtonClickSound as a separate entry point for
 * the UI click. ClickListeners finds this component on the "HudCamera" object and passes a code
 * for each animation event or collision. Every playback is gated by the global
 * StaticVariables.soundsEnabled flag. The only sound action taken with sounds off is stopping the
 * background music (code -2). The sources are created in Awake, so they exist before any scene
 * script's Start calls playMusic.
 */
using UnityEngine;
public class AudioScript : MonoBehaviour
{
        /// <summary>
        /// Each clip feeds exactly one AudioSource built in Awake; 14 clips pair with the 14 source
        /// fields below.
        /// </summary>
        public AudioClip backLegClip;
        public AudioClip breathingClip;
	public AudioClip bgMusic;
        public AudioClip horseStandClip;
        public AudioClip SniffClip;
        public AudioClip kickGroundClip;
        public AudioClip lookAroundClip;
        public AudioClip eatingClip;
        public AudioClip buttonClick;
        public AudioClip trotClip;
        public AudioClip walkClip;
        public AudioClip runClip;
        public AudioClip singleWheenClip;
        public AudioClip crashClip;
    
    
        /// <summary>
        /// Each source field stays null until Awake assigns it.
        /// </summary>
        AudioSource backLegSource;
        AudioSource breathingSource;
	AudioSource bgMusicAudioSource;
        AudioSource horseStandSource;
        AudioSource sniffSource;
        AudioSource kickGroundSource;
        AudioSource lookAroundSource;
        AudioSource eatingSource;
        AudioSource buttonClickSource;

        AudioSource trotClipSource;
        AudioSource walkSource;
        AudioSource runSource;
        AudioSource crashSource;
        AudioSource singleWheenSource;

        void Start()
        {
        }

        /// <summary>
        /// Every call adds a new AudioSource component to this GameObject. Each sound therefore has
        /// its own independent source, and sounds on different sources can overlap instead of
        /// cutting each other off.
        /// </summary>
        AudioSource getAudioSource(AudioClip clip, bool loop, bool playAwake, float vol)
        {
            AudioSource audioS = gameObject.AddComponent<AudioSource>();

            audioS.clip = clip;
            audioS.loop = loop;
            audioS.playOnAwake = playAwake;
            audioS.volume = vol;

            return audioS;
        }

        /// <summary>
        /// Awake runs before any Start in the scene, so ClickListeners.Start can safely call
        /// playMusic(-1) on these sources.
        /// </summary>
        void Awake()
        {
            // Only the background music loops. Volumes run from 0.2 for the stand sound up to 1.0
            // for most movement and impact sounds.
            bgMusicAudioSource = getAudioSource(bgMusic, true, true, 0.5f);
            horseStandSource = getAudioSource(horseStandClip, false, false, 0.2f);
            sniffSource = getAudioSource(SniffClip, false, false, 0.3f);
            kickGroundSource = getAudioSource(kickGroundClip, false, false, 0.3f);
            lookAroundSource = getAudioSource(lookAroundClip, false, false, 1.0f);
            eatingSource = getAudioSource(eatingClip, false, false, 0.5f);
            trotClipSource = getAudioSource(trotClip, false, false, 1.0f);
            walkSource = getAudioSource(walkClip, false, false, 1.0f);
            crashSource = getAudioSource(crashClip, false, false, 1.0f);
            runSource = getAudioSource(runClip, false, false, 1.0f);
            singleWheenSource = getAudioSource(singleWheenClip, false, false, 0.5f);
            backLegSource = getAudioSource(backLegClip, false, false, 1.0f);
            breathingSource = getAudioSource(breathingClip, false, false, 1.0f);
            buttonClickSource = getAudioSource(buttonClick, false, false, 1.0f);
        }

        public void StopSounds(int anim)
        {
        }
        
        /// <summary>
        /// Code map: -1 background music, 0 stand, 1 sniff, 2 eating, 3 kick ground, 4 look around,
        /// 5 trot, 6 walk, 7 run, 8 single wheen, 9 crash, 11 back leg, 12 breathing. Any other
        /// code plays nothing.
        /// </summary>
        public void playMusic(int animation)
        {
            if (StaticVariables.soundsEnabled)
            {
                StopSounds(animation);
                if (animation == 0)
                {
                    horseStandSource.Play();
                }
                else if (animation == 1)
                {
                    sniffSource.Play();
                }
                else if (animation == 3)
                {
                    kickGroundSource.Play();
                }
                else if (animation == 4)
                {
                    lookAroundSource.Play();
                }
                else if (animation == 2)
                {
                    eatingSource.Play();
                }
                else if (animation == -1) 
                {
                    bgMusicAudioSource.Play();
                }
                else if (animation == 5)//trot
                {
                    // Trot, walk, run, crash and breathing start only when their source is idle,
                    // so repeated calls don't restart the clip from the beginning. The other codes
                    // restart their clip on every call.
                    if (!trotClipSource.isPlaying)
                    {
                        trotClipSource.Play();
                    }
                }
                else if (animation == 6)//walk
                {
                    if (!walkSource.isPlaying)
                    {
                        walkSource.Play();
                    }
                }
                else if (animation == 7)//run
                {
                    if (!runSource.isPlaying)
                    {
                        runSource.Play();
                    }
                }
                else if (animation == 8)//single wheen
                {
                    singleWheenSource.Play();
                }
                else if (animation == 9)
                {
                    if (!crashSource.isPlaying)
                    {
                        crashSource.Play();
                    }
                    
                }
                else if(animation == 11)
                {
                    backLegSource.Play();
                }
                else if(animation == 12 && !breathingSource.isPlaying)
                {
                    breathingSource.Play();
                }
            }
            else
            {
                // With sounds disabled, -2 is the only code handled. It stops background music
                // that was started while sounds were on.
                if (animation == -2)
                {
                    bgMusicAudioSource.Stop();
                }
            }
        }

        /// <summary>
        /// The click has its own source, so it can play over any animation sound.
        /// </summary>
        public void playButtonClickSound()
        {
            if (StaticVariables.soundsEnabled)
            {
                buttonClickSource.Play();
            }
        }
}
