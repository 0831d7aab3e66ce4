/*
 * Runs the first hint button on a cooldown: it is ready when QA.INFINITE_HINTS is set or more than
 * TIME_HINT1 seconds have passed since Game.current.timeHint1. While it is cooling down, Refresh
 * runs every half second and shrinks the clip rect to show progress. Once ready, Refresh spawns
 * the lights object and stops. A ready click sends the lights at the hidden object the controller
 * returns and restarts the cooldown; otherwise the click shows how long is left.
 */
using UnityEngine;
using System;

public class ButtonHintLights : MonoBehaviour
{
	public Transform messageParent;
	public GameObject availablePrefab;
	public GameObject lightsPrefab;
	public GameObject bombPrefab;
	public Transform parent;
	public Transform gameParent;
	public ControllerGame controller;
	public tk2dClippedSprite clipped;
	public LightsSprite light;
	private bool active = false;
	private Rect rect;
	private AvailablePrefab availableSprite;
	void Awake()
	{
		// Loads the save when no game is current, since every cooldown check below reads
		// Game.current.
		if (Game.current == null)
		{
			SaveLoad.Load();
		}

		active = QA.INFINITE_HINTS || (DateTime.Now.Subtract(Game.current.timeHint1).TotalSeconds > Game.current.TIME_HINT1);
		rect = clipped.ClipRect;

		if (!active)
		{
			InvokeRepeating("Refresh", 0f, 0.5f);
			return;
		}

		// When the hint is ready at start, the lights appear at once at z -2 and no polling is
		// scheduled.
		GameObject go = (GameObject)Instantiate(lightsPrefab);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(0f, 0f, -2f);
		light = go.GetComponent<LightsSprite>();
	}

	public void Refresh()
	{
		active = QA.INFINITE_HINTS || (DateTime.Now.Subtract(Game.current.timeHint1).TotalSeconds > Game.current.TIME_HINT1);

		if (!active)
		{
			float diff = (float)DateTime.Now.Subtract(Game.current.timeHint1).TotalSeconds;

			// Clip height falls as time passes; e.g. TIME_HINT1 600 with 150 seconds elapsed gives
			// filled 0.25 and height 0.75.
			float filled = Mathf.Min(diff / Game.current.TIME_HINT1, 1f);

			rect.height = 1f - filled;
			clipped.ClipRect = rect;

			return;
		}

		rect.height = 0f;
		clipped.ClipRect = rect;

		GameObject go = (GameObject)Instantiate(lightsPrefab);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(0f, 0f, -2f);
		light = go.GetComponent<LightsSprite>();
		CancelInvoke("Refresh");
	}

	public void OnClick()
	{
		if (controller.IsComplete()) {
			return;
		}

		if (controller.IsBombEnabled())
		{
			return;
		}

		if (active)
		{
			SoundManager.PlayFairyStart();

			HiddenObject hobject = controller.OnClickHint1();
			
			controller.UseHint();

			// Create Kamikadze
			if (hobject != null && light != null)
			{
				// The cooldown restarts only when a hidden object came back and the lights exist,
				// while UseHint above runs either way.
				light.Kamikadze(gameParent, hobject, bombPrefab);
				light = null;
				Game.current.timeHint1 = DateTime.Now;
				InvokeRepeating("Refresh", 0f, 0.5f);
			}

			return;
		}
		else
		{
			SoundManager.OpenMarket();

			// Seconds left, never below 1; e.g. 125 seconds left gives minutes 2.
			int timeBeforeFilled = (int)Mathf.Max((float)(Game.current.TIME_HINT1 - DateTime.Now.Subtract(Game.current.timeHint1).TotalSeconds), 1f);
			int minutes = (int)( timeBeforeFilled / 60f);

			// Only one message exists at a time: for 2 seconds, until RemoveAvailable clears the
			// reference, further clicks update the existing message.
			if (availableSprite == null)
			{
				GameObject go = (GameObject)Instantiate(availablePrefab);
				go.transform.parent = messageParent;

				availableSprite = go.GetComponent<AvailablePrefab>();
				availableSprite.Init( minutes, timeBeforeFilled );
				
				Invoke("RemoveAvailable", 2f);
			}
			else
			{
				availableSprite.Refresh( minutes, timeBeforeFilled );
			}
		}
	}

	private void RemoveAvailable()
	{
		availableSprite = null;
	}
}
