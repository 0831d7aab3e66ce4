/*
 * Runs one background pass that downloads every registered game file into the app's persistent
 * data folder. A single persistent instance serves the static Release and
 * StartDownloadInBackground calls, which do nothing when no instance exists. isDownload blocks a
 * second start until the pass ends or a file fails. Each file is requested up to five times and
 * written on the first error-free response; a failed save or five failed requests clear the flag.
 */
using System.IO;
using System.Collections;
using UnityEngine;

public class DownloadComponent : MonoBehaviour {

	private static DownloadComponent instance;
	/// <summary>
	/// Attempts per file.
	/// </summary>
	private const int COUNT = 5;
	
	private bool isDownload;
	
	void Awake () {
        if (instance != null) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
	
	public static void Release()
	{
		if(instance != null)
			instance._Release();
	}
	
	public void _Release()
	{
		isDownload = false;
	}

	public static void StartDownloadInBackground()
	{
		if(instance != null)
			instance._StartDownloadInBackground();
	}
	
	public void _StartDownloadInBackground()
	{
		if(isDownload) return;
		isDownload = true;
		StartCoroutine(DownloadAll());
	}
	
	private IEnumerator DownloadAll()
	{
		// ToArray walks a copy, so changes to games while downloads yield cannot break the loop.
		foreach(HiddenObjectGame game in HiddenObjectGame.games.ToArray())
		{
			// The local file goes under persistentDataPath with the game's local_path.
			yield return DownloadFile(game.server_path, Path.Combine(Application.persistentDataPath, game.local_path), game.name);
		}
		_Release();
	}
	
	private IEnumerator DownloadFile(string server_path, string local_path, string status)
    {
		for(int i = 0; i < COUNT; i ++) 
		{
			WWW www = new WWW(server_path);            
	        yield return www;
	        // The first attempt that finishes without an error is saved and ends the retries, even
	        // when the save fails.
	        if (www.isDone && www.error == null) {
				if(!SaveStream(local_path, www.bytes)) _Release();
	        	yield return true;
	        	yield break;
	        }
		}
		Log.e("ERROR: DownloadFile [" + server_path + "] -> [" + local_path + "]");
		_Release();
    }

	private bool SaveStream(string local_path, byte[] bytes)
	{
		FileStream f = null;
		try
		{
			// FileMode.Create replaces an existing file.
			f = new FileStream(local_path, 
			                   FileMode.Create, 
			                   FileAccess.Write);
			f.Write(bytes, 0, bytes.Length);
			f.Close();
		}
		catch (IOException)
		{
			if(f != null) f.Dispose();
			f = null;
			
			// A partly written file is deleted so that no truncated copy is left behind.
			FileInfo file = new FileInfo(local_path);
			if(file.Exists) file.Delete();
			
			Log.e("ERROR: SaveStream [" + local_path + "]");
			return false;
		}
		return true;
	}
}
