using UnityEngine;

public class TestMail : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Test1()
    {
        // The verbatim string keeps its line breaks, and the device model, type, OS and language
        // are read fresh on every call.
        string body = @"---------------------------------
Please let us know what's wrong and we'll get back to you as soon as we can.
---------------------------------
Device Information
Hidden Objects Antique Office v1.1
Device: " + SystemInfo.deviceModel + @" " + SystemInfo.deviceType + @"
OS Version: " + SystemInfo.operatingSystem + @"
Language: " + Application.systemLanguage.ToString() + @"
========================

";
        Application.OpenURL("mailto:support@game.example?subject=subject&body=body");
    }

    public void Test2()
    {
        string body = @"---------------------------------
Please let us know what's wrong and we'll get back to you as soon as we can.
---------------------------------
Device Information
Hidden Objects Antique Office v1.1
Device: " + SystemInfo.deviceModel + @" " + SystemInfo.deviceType + @"
OS Version: " + SystemInfo.operatingSystem + @"
Language: " + Application.systemLanguage.ToString() + @"
========================

";
        string subject = WWW.EscapeURL("Hidden Objects Antique Office game issue");
        Log.e("" + subject);
        Application.OpenURL("mailto:support@game.example?subject=" + subject + "&body=" + "body");
    }

    public void Test3()
    {
        string body = @"---------------------------------
Please let us know what's wrong and we'll get back to you as soon as we can.
---------------------------------
Device Information
Hidden Objects Antique Office v1.1
Device: " + SystemInfo.deviceModel + @" " + SystemInfo.deviceType + @"
OS Version: " + SystemInfo.operatingSystem + @"
Language: " + Application.systemLanguage.ToString() + @"
========================

";
        body = "message";
        // Here the subject goes in with raw spaces, and the body is wrapped in literal double
        // quotes.
        Application.OpenURL("mailto:support@game.example?subject=Hidden Objects Antique Office game issue&body=\"" + body + "\"");
    }

    public void Test4()
    {
        string body = @"---------------------------------
Please let us know what's wrong and we'll get back to you as soon as we can.
---------------------------------
Device Information
Hidden Objects Antique Office v1.1
Device: " + SystemInfo.deviceModel + @" " + SystemInfo.deviceType + @"
OS Version: " + SystemInfo.operatingSystem + @"
Language: " + Application.systemLanguage.ToString() + @"
========================

";
        // EscapeUriString percent-encodes spaces and line breaks but leaves reserved characters
        // such as '&', '?' and '=' as they are.
        body = System.Uri.EscapeUriString(body);
        Application.OpenURL("mailto:support@game.example?subject=Hidden Objects Antique Office game issue&body=\"" + body + "\"");
    }

    public void Test5()
    {
        string body = @"---------------------------------
Please let us know what's wrong and we'll get back to you as soon as we can.
---------------------------------
Device Information
Hidden Objects Antique Office v1.1
Device: " + SystemInfo.deviceModel + @" " + SystemInfo.deviceType + @"
OS Version: " + SystemInfo.operatingSystem + @"
Language: " + Application.systemLanguage.ToString() + @"
========================

";
        // The multi-line body goes into the link unescaped, inside literal quotes.
        Application.OpenURL("mailto:support@game.example?subject=Hidden Objects Antique Office game issue&body=\"" + body + "\"");
    }

    public void Test6()
    {
        var subject = "Hidden Objects Antique Office game issue";
        var body = @"---------------------------------
Please let us know what's wrong and we'll get back to you as soon as we can.
---------------------------------
Device Information
Hidden Objects Antique Office v1.1
Device: " + SystemInfo.deviceModel + @" " + SystemInfo.deviceType + @"
OS Version: " + SystemInfo.operatingSystem + @"
Language: " + Application.systemLanguage.ToString() + @"
========================

";
        // Subject and body both pass through MyEscapeURL, so neither adds a raw space, line break
        // or '&' to the query.
        Application.OpenURL("mailto:support@game.example?subject=" + MyEscapeURL(subject) + "&body=" + MyEscapeURL(body));
    }

    string MyEscapeURL(string text)
    {
        return WWW.EscapeURL(text).Replace("+", "%20");
    }
}
