/*
 * Redraws the crash-report list on every GUI pass, one row per report showing its time, with
 * buttons that log its text or remove it.
 */
using UnityEngine;

public class Crashes : MonoBehaviour
{
  private void OnGUI()
  {
    CrashReport[] reports = CrashReport.reports;
    GUILayout.Label("Crash reports:");
    foreach (CrashReport crashReport in reports)
    {
      GUILayout.BeginHorizontal();
      GUILayout.Label("Crash: " + crashReport.time);
      if (GUILayout.Button("Log"))
        Debug.Log(crashReport.text);
      if (GUILayout.Button("Remove"))
        crashReport.Remove();
      GUILayout.EndHorizontal();
    }
  }
}
