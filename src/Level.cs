/*
 * Keeps one location's progress: nine found flags, a difficulty starting at 1 and a queued mode.
 * Reading currentMode returns the queued mode and queues a new one from RND, so each read changes
 * state. Reading mode returns the queued value without rolling.
 */
using System;

[Serializable]
public class Level {
    public bool[] finded = new bool[9];
    public int difficulty = 1;

    /// <summary>
    /// Starts at 1, so the first mode handed out for a new level is 1.
    /// </summary>
    private int next_mode = 1;

    public int currentMode {
        get {
            int mode = next_mode;
            // A roll of 30 or less queues mode 1, 31-55 mode 2, 56-70 mode 3, 71-85 mode 4 and
            // anything higher mode 5.
            int L = RND.Range(1, 100);
            if (L <= 30)
            {
                next_mode = 1;
            }
            else if (L > 30 && L <= 55)
            {
                next_mode = 2;
            }
            else if (L > 55 && L <= 70)
            {
                next_mode = 3;
            }
            else if (L > 70 && L <= 85)
            {
                next_mode = 4;
            }
            else
            {
                next_mode = 5;
            }
            return mode;
        }
    }

    public float Progress()
    {
        int c = 0;
        for (int i = 0; i < finded.Length; i++)
            if (finded[i])
                c++;

        // Three of nine flags set gives 3/9 ≈ 0.333.
        return (float)c / (float)finded.Length;
    }

    public int mode {
        get {
            return next_mode;
        }
    }
}
