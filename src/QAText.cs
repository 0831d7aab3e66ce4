/*
 * Drives one debug-menu label from the QA settings. The inspector flags choose which setting the
 * label shows. Each Check method changes that setting in QA and then redraws the label. Refresh
 * appends a V when a toggle is on, and if several flags are set, the last matching assignment
 * wins.
 */
using UnityEngine;

public class QAText : MonoBehaviour
{
    public bool levels;
    public bool hints;
    public bool objects;
    public bool time;
    public bool rate_me;
    public bool reset_hints;
    public tk2dTextMesh text;
    public ControllerCommonDialog dialog;

    private void Awake()
    {
        // Loading in Awake means the QA values are already read when Start's first Refresh draws
        // them.
        QA.LOAD();
    }

    private void Start()
    {
        this.Refresh();
    }

    private void Refresh()
    {
        if (this.levels)
            this.text.text = "Unlock All Levels " + (!QA.UNLOCK_ALL ? string.Empty : "V");
        if (this.hints)
            this.text.text = "Infinite Hints " + (!QA.INFINITE_HINTS ? string.Empty : "V");
        if (this.time)
            this.text.text = "Infinite Time " + (!QA.INFINITE_TIME ? string.Empty : "V");
        if (this.objects)
            this.text.text = "Find " + QA.COUNT + " objects";
        if (this.text == null)
            return;
        this.text.Commit();
    }

    public void CheckLevels()
    {
        QA.CheckUnlockAll();
        this.Refresh();
    }

    public void CheckHints()
    {
        QA.CheckInfiniteHints();
        this.Refresh();
    }

    public void CheckTime()
    {
        QA.CheckInfiniteTime();
        this.Refresh();
    }

    public void CheckObjects()
    {
        // Cycles the object count 1 → 15 → 50 → 1; any other value goes back to 1.
        if (QA.COUNT == 1)
            QA.COUNT = 15;
        else if (QA.COUNT == 15)
            QA.COUNT = 50;
        else if (QA.COUNT == 50)
            QA.COUNT = 1;
        else
            QA.COUNT = 1;
        this.Refresh();
    }

    public void ClickDebug()
    {
        this.dialog.Show();
    }

    public void OnClose()
    {
        this.dialog.Hide();
    }

    public void ResetRateMe()
    {
        // Only stores 1 under SHOW_RATE_ME; the label is not refreshed.
        PlayerPrefs.SetInt("SHOW_RATE_ME", 1);
    }

    public void ResetHints()
    {
        // All three hint timestamps are set to DateTime.MinValue, the earliest representable time.
        Game.current.timeHint1 = System.DateTime.MinValue;
        Game.current.timeHint2 = System.DateTime.MinValue;
        Game.current.timeHint3 = System.DateTime.MinValue;
    }
}
