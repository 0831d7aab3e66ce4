/*
 * Fades a toast's background sprite and text together: in from alpha 0 to 1 over 0.25 s on Start,
 * and out the same way in Hide. Kill schedules Hide 0.5 s before it destroys the object.
 */
using UnityEngine;

public class ToastSprite : MonoBehaviour
{
    public tk2dTextMesh textSprite;
    public tk2dSprite sprite;

	// Use this for initialization
	void Start () {
        TweenAlpha tween1 = TweenAlpha.Create(sprite.gameObject);
        tween1.fromAlpha = 0;
        tween1.toAlpha = 1;
        tween1.duration = 0.25f;
        tween1.Play();

        TweenAlphaText tween2 = TweenAlphaText.Create(textSprite.gameObject);
        tween2.fromAlpha = 0;
        tween2.toAlpha = 1;
        tween2.duration = 0.25f;
        tween2.Play();
    }
	
    public void Hide()
    {
        TweenAlpha tween1 = TweenAlpha.Create(sprite.gameObject);
        tween1.fromAlpha = 1;
        tween1.toAlpha = 0;
        tween1.duration = 0.25f;
        tween1.Play();

        TweenAlphaText tween2 = TweenAlphaText.Create(textSprite.gameObject);
        tween2.fromAlpha = 1;
        tween2.toAlpha = 0;
        tween2.duration = 0.25f;
        tween2.Play();
    }

    public void Kill(float time)
    {
        // Example: time 3 starts the fade at 2.5 s, finishes it at 2.75 s and destroys the toast
        // at 3 s.
        Invoke("Hide", time - 0.5f);
        Destroy(gameObject, time);
    }
}
