/*
 * PlayLobby makes the shared AudioSource on first use, then reloads the lobby clip and restarts it
 * looping from the start; StopLobby only stops it. musicEnabled is read from PlayerPrefs once,
 * when the class loads.
 */
using UnityEngine;

/// <summary>
/// Loops the lobby music on one AudioSource kept across scenes.
/// </summary>
public class MusicManager
{
	public static bool musicEnabled = PlayerPrefs.GetInt("pref_music", 1) == 1;

	static AudioSource source;

	public static void PlayLobby()
	{
		if (!musicEnabled)
		{
			return;
		}
		if (source == null)
		{
			GameObject go = new GameObject("MusicManager");
			Object.DontDestroyOnLoad(go);
			source = go.AddComponent<AudioSource>();
		}
		source.clip = Resources.Load("Music/lobby") as AudioClip;
		source.loop = true;
		source.Play();
	}

	public static void StopLobby()
	{
		if (source != null)
		{
			source.Stop();
		}
	}
}
