/*
 * Keeps one analytics object alive across scene loads and forwards named events to FlurryAgent.
 * The first instance to wake becomes the shared _instance: it starts a session and logs a one-time
 * install event and a launch event, while later copies destroy themselves. instance_count rises in
 * every Awake and falls in every OnDisable, so the session ends when the count returns to zero.
 * The static LogEvent overloads can be called from anywhere; each writes the event to Log.e and
 * then passes its name to FlurryAgent when an agent exists.
 */
using UnityEngine;

public class Analitics : MonoBehaviour {
    private static Analitics _instance;
    private static int instance_count = 0;

    //--- define events --------------------------------------
    public static string APP_INSTALLS  = "APP_INSTALLS" ;
    public static string APP_LAUNCHES   = "APP_LAUNCHES" ;
    
    void Awake()
    {
        // Counted before the duplicate check because a destroyed copy still runs OnDisable and
        // takes its count back, so the two cancel out.
        instance_count++;
        if (_instance)
        {            
            Destroy(gameObject);            
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        //--- start session ---
        OnStartSession();
        //--- log app events ---
        if (PlayerPrefs.GetInt(APP_INSTALLS ,1) == 1) {
            PlayerPrefs.SetInt(APP_INSTALLS ,0);
            Analitics.LogEvent(APP_INSTALLS);
        }
        Analitics.LogEvent(APP_LAUNCHES);
    }
    
    //--- attach this script to game object only once! ---
    void OnDisable()
    {
        instance_count--;
        if (instance_count == 0) {
            OnEndSession();
        }
    }

    //--- start/stop session ---
    void OnStartSession() {
        FlurryAgent.Instance.OnStartSession("YOUR_FLURRY_API_KEY", string.Empty);
    }
    
    void OnEndSession() {
        FlurryAgent.Instance.OnEndSession();
    }

    //--- log events ---
    public static void LogEvent(string name)
    {
        Log.e("EVENT: " + name);
        // With no agent, the event only reaches the debug log.
        if (FlurryAgent.Instance != null) {
            FlurryAgent.Instance.LogEvent(name);
        }
    }

    public static void LogEvent(string name, string parameter, string value)
    {
        Log.e("EVENT: " + name + " | " + parameter + " : " + value); // Debug
        if (FlurryAgent.Instance != null) {
            FlurryAgent.Instance.LogEvent(name);
        }
    }

    public static void LogEvent(string name, string parameter1, string value1, string parameter2, string value2)
    {
        Log.e("EVENT: " + name + " | " + parameter1 + " : " + value1 + " | " + parameter2 + " : " + value2);
        if (FlurryAgent.Instance != null) {
            FlurryAgent.Instance.LogEvent(name);
        }
    }
}
