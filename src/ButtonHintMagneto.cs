/*
 * Runs the second hint button on the same cooldown scheme as the lights hint, using timeHint2 and
 * TIME_HINT2. While it is cooling down, Refresh polls every half second and shrinks the clip rect;
 * when ready it clears the rect and stops. A ready click activates and initialises the magneto
 * sprite and restarts the cooldown; otherwise it shows the time remaining.
 */
using UnityEngine;
using System;

public class ButtonHintMagneto : MonoBehaviour
{
	public Transform messageParent;
	public GameObject availablePrefab;
	public MagnetoSprite magneto;
	public ControllerGame controller;
	public tk2dClippedSprite clipped;
	private bool active = false;
	private Rect rect;
	private AvailablePrefab availableSprite;
	void Start()
	{
		if (Game.current == null)
		{
			SaveLoad.Load();
		}

		// Unlike the lights hint, nothing is spawned when ready, so Start only decides whether to
		// poll.
		active = QA.INFINITE_HINTS || (DateTime.Now.Subtract(Game.current.timeHint2).TotalSeconds > Game.current.TIME_HINT2);

		rect = clipped.ClipRect;
		
		if (!active)
		{
			InvokeRepeating("Refresh", 0f, 0.5f);
		}
	}

	private void Refresh()
	{
		active = QA.INFINITE_HINTS || (DateTime.Now.Subtract(Game.current.timeHint2).TotalSeconds > Game.current.TIME_HINT2);

		if (!active)
		{
			float diff = (float)DateTime.Now.Subtract(Game.current.timeHint2).TotalSeconds;

			float filled = Mathf.Min(diff / Game.current.TIME_HINT2, 1f);

			rect.height = 1f - filled;
			clipped.ClipRect = rect;

			return;
		}

		rect.height = 0f;
		clipped.ClipRect = rect;
		CancelInvoke("Refresh");
	}

	public void OnClick()
	{
		if (controller.IsComplete())
		{
			return;
		}

		if (controller.IsBombEnabled())
		{
			return;
		}

		if (active)
		{
			SoundManager.PlayMagneto();

			// The cooldown restarts on every ready click, with no check of what the magneto finds.
			magneto.gameObject.SetActive(true);
			magneto.Init( controller ); 

			controller.UseHint();

			Game.current.timeHint2 = DateTime.Now;
			InvokeRepeating("Refresh", 0f, 0.5f);
		}
		else
		{
			SoundManager.OpenMarket();

			// Remaining seconds, at least 1; e.g. 90 seconds left gives minutes 1.
			int timeBeforeFilled = (int)Mathf.Max((float)(Game.current.TIME_HINT2 - DateTime.Now.Subtract(Game.current.timeHint2).TotalSeconds), 1f);
			int minutes = (int)( timeBeforeFilled / 60f);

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
