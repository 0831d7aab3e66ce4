/*
 * Toggles sound effects on click, saves the choice as pref_sound 1 or 0, and greys the icon and
 * shows the disabled overlay while sound is off.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
	public tk2dSprite icon;
	public GameObject disabledIcon;

	private Color colorOff = new Color(0.5f, 0.5f, 0.5f, 0.75f);
	private Color colorOn = new Color(1f, 1f, 1f, 1f);

	void Start()
	{
		Refresh();
	}
	
	public void OnCheckSound()
	{
		SoundManager.soundEnabled = !SoundManager.soundEnabled;
		PlayerPrefs.SetInt("pref_sound", (SoundManager.soundEnabled) ? 1 : 0);
		Refresh();
	}
	
	private void Refresh()
	{
		disabledIcon.SetActive(!SoundManager.soundEnabled);
		icon.color = (SoundManager.soundEnabled) ? colorOn : colorOff;
	}
}
