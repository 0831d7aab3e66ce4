/*
 * Plays the click sound, then opens or closes the linked common dialog.
 */
using UnityEngine;

public class DialogCloser : MonoBehaviour
{
	public ControllerCommonDialog dialog;
	
	public void OnOpenClick()
	{
		SoundManager.PlayClick();
		dialog.Show();
	}
	
	public void OnCloseClick()
	{
		SoundManager.PlayClick();
		dialog.Hide();
	}
}
