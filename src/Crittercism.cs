/*
 * Keeps one persistent object that, on its first Awake, passes app_id through AndroidJavaClass to
 * a static Java initCrittercism method; later copies destroy themselves.
 */
using UnityEngine;

public class Crittercism : MonoBehaviour {
    private static Crittercism _instance;

    public string app_id = "YOUR_CRITTERCISM_APP_ID";

    void Awake()
    {
        if (_instance)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);

        Initialize(app_id);
    }

	public bool Initialize( string app_id )
	{
        AndroidJavaClass ajc = new AndroidJavaClass("com.brinerel.unitymessaging.UnityMessaging");
        return ajc.CallStatic<bool>( "initCrittercism", app_id );
	}
}
