// Stand-in for NGUI's event source and checkbox: UICamera sends the object under a press its
// OnPress and OnDrag; UICheckbox toggles on a click and sends OnActivate. Own code.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	GameObject pressed;
	Vector3 last;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			pressed = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
			last = Input.mousePosition;
			Send("OnPress", true);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			Send("OnPress", false);
			pressed = null;
		}
		else if (pressed != null && Input.mousePosition != last)
		{
			Send("OnDrag", (Vector2)(Input.mousePosition - last));
			last = Input.mousePosition;
		}
	}

	void Send(string message, object value)
	{
		if (pressed != null)
		{
			pressed.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked = true;

	void OnClick()
	{
		isChecked = !isChecked;
		SendMessage("OnActivate", isChecked);
	}
}
