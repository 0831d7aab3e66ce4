/*
 * Toggles music on click, stores the choice as pref_music 1 or 0, starts or stops lobby music, and
 * dims the icon and shows an overlay while music is off.
 */
using UnityEngine;

public class ButtonMusic : MonoBehaviour
{
	public tk2dSprite icon;
	public GameObject disabledIcon;

	/// <summary>
	/// Off state is grey at 75% alpha.
	/// </summary>
	private Color colorOff = new Color(0.5f, 0.5f, 0.5f, 0.75f);
	private Color colorOn = new Color(1f, 1f, 1f, 1f);

	void Start()
	{
		Refresh();
	}
	
	public void OnClick()
	{
		MusicManager.musicEnabled = !MusicManager.musicEnabled;

		PlayerPrefs.SetInt("pref_music", (MusicManager.musicEnabled) ? 1 : 0);

		if (MusicManager.musicEnabled)
		{
			MusicManager.PlayLobby();
		}
		else
		{
			MusicManager.StopLobby();
		}

		Refresh();
	}
	
	private void Refresh()
	{
		disabledIcon.SetActive(!MusicManager.musicEnabled);
		icon.color = (MusicManager.musicEnabled) ? colorOn : colorOff;
	}
}
