/*
 * Swaps a closed menu panel for an opened one with two chained position tweens, each panel moving
 * 250 units along x and y. On open, the closed panel leaves and then MoveOpen brings the opened
 * panel in; on close, the reverse runs through MoveClose. The animated flag ignores clicks until
 * the second tween calls OnAnimeFinish.
 */
using UnityEngine;

public class ButtonMenu : MonoBehaviour
{
	public GameObject menuClosed;
	public GameObject menuOpened;
	
	private Vector3 closedStart;
	private Vector3 closedFinish;
		
	private Vector3 openedStart;
	private Vector3 openedFinish;

	private bool animated;
	private bool isOpened = false;
	public float duration = 0.25f;

	void Awake()
	{
		// Start points are the layout positions, and finish points are the same shifted by 250 on
		// both axes.
		closedStart = menuClosed.transform.localPosition;
		closedFinish = menuClosed.transform.localPosition;
		closedFinish.x += 250f;
		closedFinish.y += 250f;
		
		openedStart = menuOpened.transform.localPosition;
		openedFinish = menuOpened.transform.localPosition;
		openedFinish.x += 250f;
		openedFinish.y += 250f;
		
		// The opened panel begins at its shifted position, so it waits there until the first open
		// brings it in.
		menuOpened.transform.localPosition = openedFinish;
	}

	public void OnMenuClick()
	{
		if (animated) {
			return;
		}

		animated = true;

		if (!isOpened)
		{
			isOpened = true;

			// The tween component is reused when present; Reset before setting from and to
			// restarts it from the beginning.
			TweenPosition tp = menuClosed.GetComponent<TweenPosition>();
			if (tp == null) {
				tp = menuClosed.AddComponent<TweenPosition>();
			}
			
			tp.Reset();
			tp.from = closedStart;
			tp.to = closedFinish;
			tp.duration = duration;
			tp.method = UITweener.Method.EaseIn;
			tp.style = UITweener.Style.Once;
			tp.eventReceiver = gameObject;
			// The tween calls MoveOpen by name on this object when done, so renaming that method
			// breaks the chain.
			tp.callWhenFinished = "MoveOpen";
			tp.steeperCurves = true;
			tp.Play(true);
		}
		else
		{
			isOpened = false;

			TweenPosition tp = menuOpened.GetComponent<TweenPosition>();
			if (tp == null) {
				tp = menuOpened.AddComponent<TweenPosition>();
			}
			
			tp.Reset();
			tp.from = openedStart;
			tp.to = openedFinish;
			tp.duration = duration;
			tp.method = UITweener.Method.EaseIn;
			tp.style = UITweener.Style.Once;
			tp.eventReceiver = gameObject;
			tp.callWhenFinished = "MoveClose";
			tp.Play(true);		
		}
	}
	
	public void MoveOpen()
	{
		TweenPosition tp = menuOpened.GetComponent<TweenPosition>();
		if (tp == null) {
			tp = menuOpened.AddComponent<TweenPosition>();
		}
		
		tp.Reset();
		tp.from = openedFinish;
		tp.to = openedStart;
		tp.duration = duration;
		tp.method = UITweener.Method.EaseIn;
		tp.style = UITweener.Style.Once;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "OnAnimeFinish";
		tp.Play(true);		
	}

	public void MoveClose()
	{
		TweenPosition tp = menuClosed.GetComponent<TweenPosition>();
		if (tp == null) {
			tp = menuClosed.AddComponent<TweenPosition>();
		}
		
		tp.Reset();
		tp.from = closedFinish;
		tp.to = closedStart;
		tp.duration = duration;
		tp.method = UITweener.Method.EaseIn;
		tp.style = UITweener.Style.Once;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "OnAnimeFinish";
		tp.Play(true);		
	}

	public void OnAnimeFinish()
	{
		animated = false;
	}
}
