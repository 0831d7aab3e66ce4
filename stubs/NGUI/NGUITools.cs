// Stand-in for NGUI's NGUITools and UIDraggableCamera: the few helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
			{
				return c;
			}
		}
		return null;
	}
}

public class UIDraggableCamera : IgnoreTimeScale
{
	public void Press(bool isPressed)
	{
	}

	// The camera sits on this object (or there is none), so its transform is this one.
	public void Drag(Vector2 delta)
	{
		transform.position = transform.position - (Vector3)delta;
	}

	public void Scroll(float delta)
	{
	}
}
