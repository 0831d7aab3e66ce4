/*
 * Shows and hides a dialog object, raising before and after events around each SetActive call.
 */
using UnityEngine;

public class Dialog : MonoBehaviour
{
	public GameObject dialog;
	[HideInInspector]
	public bool isVisible = false;

	private float duration = 0.4f;
	
	public delegate void EventHandler();
	
	public event EventHandler OnBeforeShow;
	public event EventHandler OnAfterShow;
	public event EventHandler OnBeforeHide;
	public event EventHandler OnAfterHide;

	private Scaler scaler = new Scaler();
	
	void Awake()
	{
		// The dialog starts hidden; only handlers attached before this Awake hear that first hide.
		Hide();
	}
	
	public void Show()
	{
		if (OnBeforeShow != null)
		{
			OnBeforeShow();
		}
		
		dialog.SetActive(true);
		
		if (OnAfterShow != null)
		{
			OnAfterShow();
		}
		
		// Set after the handlers run, so they still see the previous visibility.
		isVisible = true;
	}
	
	public void Hide()
	{
		if (OnBeforeHide != null)
		{
			OnBeforeHide();
		}
		
		dialog.SetActive(false);
		
		if (OnAfterHide != null)
		{
			OnAfterHide();
		}
		
		isVisible = false;
	}
	
	public void OnClickClose()
	{
		SoundManager.PlayClick();
		Hide();
	}
}
