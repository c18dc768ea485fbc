using UnityEngine;

/// <summary>
/// A touch button. Pressing it raises TouchDown_Click_Event and releasing it TouchUp_Click_Event,
/// each with this button's GameObject as the sender.
/// </summary>
public class DialogButton : MonoBehaviour
{
	public delegate void ClickEvent(GameObject Sender);
	public event ClickEvent TouchDown_Click_Event;
	public event ClickEvent TouchUp_Click_Event;

	void OnMouseDown()
	{
		if (TouchDown_Click_Event != null)
		{
			TouchDown_Click_Event(gameObject);
		}
	}

	void OnMouseUp()
	{
		if (TouchUp_Click_Event != null)
		{
			TouchUp_Click_Event(gameObject);
		}
	}
}
