/*
 * Keeps the coin balance in the PlayerPrefs key "current_money" (default 100) and mirrors it in
 * static fields for other components. money is the value on screen and moneyTo is the target.
 * Change moves both at once, while ChangeAnimated saves only the target and lets UpdateCounter
 * step money toward it every 0.1 seconds. The static instance is set in Awake and cleared in
 * OnDestroy, so a change made while no panel exists is saved but not drawn.
 */
using UnityEngine;

public class PanelMoney : MonoBehaviour
{
    /// <summary>
    /// The displayed value. During an animated change it lags behind moneyTo and the saved value.
    /// </summary>
    public static int money = 0;
    public static int moneyTo = 0;

    public tk2dTextMesh text;
    public GameObject animePrefab;

    /// <summary>
    /// The live panel that static calls redraw. It is null when none is in the scene.
    /// </summary>
    static PanelMoney instance = null;

    /// <summary>
    /// Inserts a comma every three digits from the right, e.g. 1234567 becomes "1,234,567", and -1234
    /// becomes "-1,234".
    /// </summary>
    public static string Format(int value)
    {
        string str = "" + Mathf.Abs(value);
        string res = "";
        int counter = 0;
        for (int p = str.Length - 1; p >= 0; p--)
        {
            if (counter == 3)
            {
                res = "," + res;
                counter = 0;
            }
            res = str.Substring(p, 1) + res;
            counter++;
        }
        return (value < 0 ? "-" : "") + res;
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        money = PlayerPrefs.GetInt("current_money", 100);

        moneyTo = money;

        Refresh(false);
    }

    public void Refresh(bool animated)
    {
        if (text != null)
        {
            text.text = Format(money);
            text.Commit();

            // More than eight digits scale the text to 0.8, and exactly eight digits to 0.9.
            if (money > 99999999)
            {
                text.scale = new Vector3(0.8f, 0.8f, 1);
            }
            else if (money > 9999999)
            {
                text.scale = new Vector3(0.9f, 0.9f, 1);
            }
            else
            {
                text.scale = new Vector3(1f, 1f, 1);
            }
            if (animated && animePrefab != null)
            {
                GameObject anime = (GameObject)GameObject.Instantiate(animePrefab);
                anime.transform.parent = gameObject.transform;
                anime.transform.localPosition = new Vector3(0, 0, -10);
                SoundManager.PlayFairyFinish();
            }
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    public static void Change(int value)
    {
        // The balance is reloaded from PlayerPrefs instead of taken from money, which may be
        // mid-animation, so any running count snaps to the new total.
        money = PlayerPrefs.GetInt("current_money", 100);

        money += value;
        moneyTo = money;

        PlayerPrefs.SetInt("current_money", money);

        if (instance != null)
        {
            // Only gains spawn the effect and play the sound.
            instance.Refresh(value > 0);
        }
    }

    public static void ChangeAnimated(int value)
    {
        // The saved value is the base, not the displayed money, so several calls add up correctly
        // even while the counter is still running.
        int oldCount = PlayerPrefs.GetInt("current_money", 100);

        moneyTo = oldCount + value;

        PlayerPrefs.SetInt("current_money", moneyTo);

        if (instance != null)
        {
            instance.InvokeRepeating("UpdateCounter", 0.1f, 0.1f);
            instance.AnimeUpdate();
        }
    }

    //===========================
    // ANIMATION
    //===========================
    public void UpdateCounter()
    {
        if (moneyTo != money)
        {
            // The step is the largest of 10000, 1000, 100, 10 or 1 that is below the gap, so money
            // never overshoots and lands exactly on moneyTo. Example: a gap of 2500 steps by 1000
            // to 1500, then to 500, then by 100 until the gap is 100, then by 10.
            int dif = Mathf.Abs(moneyTo - money);
            int vel;
            if (dif > 10000) { vel = 10000; }
            else if (dif > 1000) { vel = 1000; }
            else if (dif > 100) { vel = 100; }
            else if (dif > 10) { vel = 10; }
            else { vel = 1; }
            if (moneyTo > money)
            {
                money += vel;
            }
            else
            {
                money -= vel;
            }
            Refresh(false);
        }
        else
        {
            // The repeating call stops itself once the counter has caught up.
            CancelInvoke("UpdateCounter");
        }
    }

    public void AnimeUpdate()
    {
        if (animePrefab != null)
        {
            GameObject anime = (GameObject)GameObject.Instantiate(animePrefab);
            anime.transform.parent = gameObject.transform;
            anime.transform.localPosition = new Vector3(0, 0, -10);
            SoundManager.PlayFairyFinish();
        }
    }
}
