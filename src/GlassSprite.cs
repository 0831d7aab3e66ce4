/*
 * Hidden on Awake; Show replays its position tween from the start and hides the object again five
 * seconds after the latest Show.
 */
using UnityEngine;

public class GlassSprite : MonoBehaviour
{
	public bool active;

	private TweenPosition anime;

	void Awake()
	{
		anime = GetComponent<TweenPosition>();
		gameObject.SetActive(false);
		active = false;
	}

	public void Show()
	{
		anime.Reset();
		gameObject.SetActive(true);
		anime.Play(true);
		active = true;

		// Showing again restarts the five seconds.
		CancelInvoke("Hide");
		Invoke("Hide", 5f); 
	}

	private void Hide()
	{
		gameObject.SetActive(false);
		active = false;
	}
}
