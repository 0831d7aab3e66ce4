/*
 * Shows the player's level and XP once, at Start, and performs at most one level-up there. When XP
 * reaches the threshold from GeneratorExp.GetNextExpCount and a level-up dialog is wired, the
 * threshold is subtracted and the level goes up by one. The dialog is prepared right away and
 * shown 0.1 s later through ShowLevelUp. Finally the "xp / threshold" label and the clipped
 * progress bar are drawn against the new level's threshold.
 */
using UnityEngine;

public class PanelExperience : MonoBehaviour
{
    public tk2dTextMesh text;
    public tk2dTextMesh textLevel;
    public tk2dClippedSprite progressor;
    public DialogLevelUp levelUpDialog;

    // Use this for initialization
    void Start()
    {
        textLevel.text = "" + Game.current.player_level;
        textLevel.Commit();

        // The level label shrinks to 0.75 for three digits and to 0.5 for four or more.
        if ( Game.current.player_level > 999 ) { textLevel.scale = new Vector3(0.5f, 0.5f, 1f); }
        else if ( Game.current.player_level > 99 ) { textLevel.scale = new Vector3(0.75f, 0.75f,1f); }
        else { textLevel.scale = new Vector3(1f, 1f, 1f); }

        int count = GeneratorExp.GetNextExpCount(Game.current.player_level);

        // Negative stored XP is clamped to zero, so the bar fraction below never starts under
        // zero.
        if( Game.current.player_xp < 0 )
        {
            Game.current.player_xp = 0;
        }

        if (Game.current.player_xp >= count && levelUpDialog != null)
        {
            Game.current.player_xp -= count;

            // Only one level is granted per Start. Leftover XP that still covers the old threshold
            // is dropped. Example: count 100 and xp 250 leave 150, which is at least 100, so xp
            // becomes 0.
            if (Game.current.player_xp >= count)
            {
                Game.current.player_xp = 0;
            }

            Game.current.player_level++;
            count = GeneratorExp.GetNextExpCount(Game.current.player_level);

            levelUpDialog.Prepare(Game.current.player_level);
            // The label still shows the old level, because it was written before the increment;
            // ShowLevelUp updates it when the dialog appears.
            Invoke("ShowLevelUp", 0.1f);
        }

        text.text = "" + Game.current.player_xp + Texts.Get(Texts.XP_SEPARATOR) + count;
        text.Commit();

        Rect r = progressor.ClipRect;
        float maxX = 0.58f;
        // The clip rect's x slides from -0.95 (empty) to -0.37 (full). Example: 50 of 100 XP gives
        // offset 0.29 and x = -0.66.
        float filled = (float)Game.current.player_xp / (float)count;
        float offset = filled * maxX;
        r.x = -0.95f + offset;
        progressor.ClipRect = r;
    }

    public void ShowLevelUp()
    {
        SoundManager.PlayBonus();
        levelUpDialog.Show();
        textLevel.text = "" + Game.current.player_level;
        textLevel.Commit();
    }
}
