/*
 * Each public method plays one named clip from Sounds through Play, which does nothing while sound
 * is off and makes the shared AudioSource on first use. PlayOneShot lets clips overlap on that one
 * source. soundEnabled is read from PlayerPrefs once, when the class loads.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects from Resources/Sounds through one AudioSource kept across scenes.
/// </summary>
public class SoundManager
{
	public static bool soundEnabled = PlayerPrefs.GetInt("pref_sound", 1) == 1;

	static AudioSource source;

	static void Play(string name)
	{
		if (!soundEnabled)
		{
			return;
		}
		if (source == null)
		{
			GameObject go = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		// A missing file makes the as cast give null.
		source.PlayOneShot(Resources.Load("Sounds/" + name) as AudioClip);
	}

	public static void PlayClick() { Play("click"); }
	public static void OpenDialog() { Play("open_dialog"); }
	public static void OpenMarket() { Play("open_market"); }
	public static void PlayQuest() { Play("quest"); }
	public static void PlayError() { Play("error"); }
	public static void PlayFairyFinish() { Play("fairy_finish"); }
	public static void PlayFairyStart() { Play("fairy_start"); }
	public static void PlayStart() { Play("start"); }
	public static void PlayBonus() { Play("bonus"); }
	public static void PlayBombStep() { Play("bomb_step"); }
	public static void PlayExplosion() { Play("explosion"); }
	public static void PlayMagneto() { Play("magneto"); }
}
