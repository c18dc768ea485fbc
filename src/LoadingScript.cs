/*
 * Shows the loading scene with screen sleep turned off, then a coroutine waits four seconds and
 * loads the MainMenu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
        void Start() {
        StartCoroutine (RedirectToMainMenu ());
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
      }

        void Update() {
            
        }
        IEnumerator RedirectToMainMenu() {
      yield return new WaitForSeconds(4);
          Application.LoadLevel("MainMenu");
        }  
}
