/*
 * Spawns short-lived text popups through one scene instance. The static Show forwards to that
 * instance and does nothing when none exists. Show_ creates the prefab, places it at a position
 * relative to parent, detaches it, sets its text and, if destructTime is positive, hands it to
 * ToastSprite.Kill. Awake also copies destructTime into the static DURATION.
 */
using System;
using UnityEngine;

public class Toast : MonoBehaviour
{
    public GameObject prefab;

    public float destructTime = 3;

    public static Toast instance = null;

    public static float DURATION;

    void Awake()
    {
        instance = this;
        DURATION = destructTime;
    }

    public static void Show(GameObject parent, String text, Vector3 position)
    {
        if( instance != null )
        {
            instance.Show_(parent, text, position);
        }
    }

    void Show_(GameObject parent, String text, Vector3 position)
    {
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        // Detaching after setting localPosition keeps the toast where it was placed, but it no
        // longer follows its parent or gets destroyed with it.
        go.transform.parent = null;
        ToastSprite ts = go.GetComponent<ToastSprite>();
        ts.textSprite.text = text;
        ts.textSprite.Commit();
        // With a destructTime of zero or less, the toast is never scheduled for removal.
        if (destructTime > 0)
        {
            ts.Kill(destructTime);
        }
    }
}
