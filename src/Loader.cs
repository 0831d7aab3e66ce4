/*
 * Waits one second after Start, then loads the scene named in the static SCENE.
 */
using UnityEngine;

public class Loader : MonoBehaviour {
	public static string SCENE = string.Empty;
	
	private int total;
	
	private float t0;
	
    public void StartPro()
    {
        Application.LoadLevel(SCENE);
    }
	
	public void OnComplete()
	{
	}

    void Start()
    {
        // Invoke finds StartPro by its name, so renaming the method stops the load.
        Invoke("StartPro", 1f);
    }
}
