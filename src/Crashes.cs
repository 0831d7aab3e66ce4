using UnityEngine;

public class Crashes : MonoBehaviour
{
  private void OnGUI()
  {
    // The array is read every GUI pass, so a removed report drops out on the next repaint.
    CrashReport[] reports = CrashReport.reports;
    GUILayout.Label("Crash reports:", new GUILayoutOption[0]);
    foreach (CrashReport crashReport in reports)
    {
      GUILayout.BeginHorizontal(new GUILayoutOption[0]);
      GUILayout.Label("Crash: " + (object) crashReport.time, new GUILayoutOption[0]);
      if (GUILayout.Button("Log", new GUILayoutOption[0]))
        Debug.Log((object) crashReport.text);
      // Remove deletes the stored report itself, not just its row in this list.
      if (GUILayout.Button("Remove", new GUILayoutOption[0]))
        crashReport.Remove();
      GUILayout.EndHorizontal();
    }
  }
}
