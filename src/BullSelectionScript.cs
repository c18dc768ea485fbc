using UnityEngine;
using UnityEngine.SceneManagement;

public class BullSelectionScript : MonoBehaviour
{
    public Camera hudCamera;
    public static bool sound;
       
        void Start() 
        {
             // The static flag is reset to true every time this scene starts.
             sound = true;
      }

        void Update()
        {
      if (Input.GetMouseButtonDown(0)) {
                 // A zero-length ray only hits colliders under the tapped point. All three bull
                 // tags load the same scene; the chosen bull is handed on in ClickListeners.BullID.
                 RaycastHit2D hit =
           Physics2D.Raycast (hudCamera.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
             if (hit) {
             if (hit.collider.tag.ToString () == "bull1") {
            ClickListeners.BullID = 1;
            Application.LoadLevel("BULL simulator");
                } else if (hit.collider.tag.ToString () == "bull2") {
              ClickListeners.BullID = 2;
              Application.LoadLevel("BULL simulator");
                } else if (hit.collider.tag.ToString () == "bull3") {
             ClickListeners.BullID = 3;
             Application.LoadLevel("BULL simulator");

                         }
             
       
          }
        }
      }
    }
