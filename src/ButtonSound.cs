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
	
	/// <summary>
	/// The toggle is not written to PlayerPrefs here.
	/// </summary>
	public void OnCheckSound()
	{
		SoundManager.soundEnabled = !SoundManager.soundEnabled;
		Refresh();
	}
	
	private void Refresh()
	{
		// Same inverted meaning as in ButtonMusic: active while sound is on.
		disabledIcon.SetActive(SoundManager.soundEnabled);
		icon.color = (SoundManager.soundEnabled) ? colorOn : colorOff;
	}
}
