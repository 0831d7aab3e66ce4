// Stand-in for the Flurry analytics plugin: prints what it is asked.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void OnStartSession(string apiKey, string version)
	{
		Host.Print("Flurry: start session " + apiKey);
	}

	public void OnEndSession()
	{
		Host.Print("Flurry: end session");
	}

	public void LogEvent(string name)
	{
		Host.Print("Flurry: event " + name);
	}
}
