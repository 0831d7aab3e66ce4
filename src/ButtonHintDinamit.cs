/*
 * Runs a timed bomb hint button. The hint can be used once TIME_HINT3 seconds have passed since
 * Game.current.timeHint3, or always when QA.INFINITE_HINTS is set. While it recharges, Refresh
 * runs every half second and shrinks a clipped overlay. A click while usable starts a Step
 * countdown that shows timer objects 3, 2 and 1 a second apart, then calls the controller's
 * FinishBomb and BombAll. A click while recharging shows or updates an AvailablePrefab message
 * with the time left.
 */
using UnityEngine;

public class ButtonHintDinamit : MonoBehaviour {
	
	public Transform messageParent;
	public GameObject availablePrefab;
	public ControllerGame controller;
	public GameObject explosionPrefab;
	public Transform timerParent;
	public GameObject timer1;
	public GameObject timer2;
	public GameObject timer3;
	
	public tk2dClippedSprite clipped;
	
	int counter;
	
	bool active;
	Rect rect;

	AvailablePrefab availableSprite;
	
	void Awake()
	{
		if (Game.current == null)
        {
            SaveLoad.Load();
        }
		// Loads saved state only when no Game exists yet, because timeHint3 and TIME_HINT3 are
		// read from it right away.
		active = QA.INFINITE_HINTS || System.DateTime.Now.Subtract(Game.current.timeHint3).TotalSeconds>Game.current.TIME_HINT3;

		rect = clipped.ClipRect;
		if(!active)
		{
			InvokeRepeating("Refresh",0,0.5f);
		}
	}
	
	void Refresh()
	{
		active = QA.INFINITE_HINTS || System.DateTime.Now.Subtract(Game.current.timeHint3).TotalSeconds>Game.current.TIME_HINT3;

		if(!active)
		{
			float diff = (float)System.DateTime.Now.Subtract(Game.current.timeHint3).TotalSeconds;
			float filled = Mathf.Min(diff/Game.current.TIME_HINT3,1);

			// The overlay height is the unfilled fraction; e.g. 150 s into a 600 s wait gives
			// filled 0.25 and height 0.75.
			rect.height = 1-filled;
			clipped.ClipRect = rect;
		}
		else
		{
			rect.height = 0;
			clipped.ClipRect = rect;
			// Once recharged, the overlay is cleared and polling stops until the next use restarts
			// it.
			CancelInvoke("Refresh");
		}
	}
	
	void Step()
	{
		// counter values 3, 2 and 1 spawn the matching timer and fade it, and 0 explodes.
		// Decrementing after each step and rescheduling while the counter is still 0 or more gives
		// steps at 0.5, 1.5, 2.5 and 3.5 s after the click.
		if(counter ==3)
		{
			SoundManager.PlayBombStep();
			GameObject go = (GameObject)Instantiate(timer3);
			go.transform.parent = timerParent;
			go.transform.localPosition = new Vector3(0,0,-50);
			BombTimer timer = go.GetComponent<BombTimer>();
			timer.Kill();
		}
		else if(counter ==2)
		{
			SoundManager.PlayBombStep();
			GameObject go = (GameObject)Instantiate(timer2);
			go.transform.parent = timerParent;
			go.transform.localPosition = new Vector3(0,0,-50);
			BombTimer timer = go.GetComponent<BombTimer>();
			timer.Kill();
		}
		else if(counter==1)
		{
			SoundManager.PlayBombStep();
			GameObject go = (GameObject)Instantiate(timer1);
			go.transform.parent = timerParent;
			go.transform.localPosition = new Vector3(0,0,-50);
			BombTimer timer = go.GetComponent<BombTimer>();
			timer.Kill();
		}
		else
		{
			SoundManager.PlayExplosion();
			controller.FinishBomb();
			controller.BombAll(explosionPrefab);
		}
		
		counter--;
		if(counter>=0)
		{
			Invoke("Step",1);
		}
	}
	
	public void OnClick()
	{
		// Clicks are ignored once the level is complete or while a bomb is already running.
		if(controller.IsComplete()) return;
		if(controller.IsBombEnabled()) return;
		
		if(active)
		{
			controller.StartBomb();
			counter = 3;
			Invoke("Step",0.5f);
			controller.UseHint();
			// Stamping timeHint3 with the current time restarts the recharge, and the Refresh poll
			// starts drawing the overlay again.
			Game.current.timeHint3 = System.DateTime.Now;
			InvokeRepeating("Refresh",0,0.5f);
		}
		else
		{
			SoundManager.OpenMarket();
			
			// Remaining seconds, at least 1; e.g. 125 left gives minutes 2, which the message
			// shows as 2:05.
			int seconds = (int)Mathf.Max((float)(Game.current.TIME_HINT3-System.DateTime.Now.Subtract(Game.current.timeHint3).TotalSeconds),1);
			int minutes = seconds/60;
			
			// Only one message at a time. RemoveAvailable forgets it after 2 s, so clicks within
			// that window update it and later clicks spawn a new one, while the prefab destroys
			// itself after 3 s.
			if(availableSprite == null)
			{
				GameObject go = (GameObject)Instantiate(availablePrefab);
				go.transform.parent = messageParent;
				availableSprite = go.GetComponent<AvailablePrefab>();
				availableSprite.Init(minutes,seconds);
				Invoke("RemoveAvailable",2f);
			}
			else
			{
				availableSprite.Refresh(minutes,seconds);
			}
		}
	}
	
	void RemoveAvailable()
	{
		availableSprite = null;
	}
}
