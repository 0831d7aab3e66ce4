// Stand-in for the tk2d sprite toolkit's button: the host presses it with Press().
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = "";

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	public void Press()
	{
		if (ButtonDownEvent != null)
		{
			ButtonDownEvent(this);
		}
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
		{
			targetObject.SendMessage(messageName);
		}
		if (ButtonUpEvent != null)
		{
			ButtonUpEvent(this);
		}
	}
}
