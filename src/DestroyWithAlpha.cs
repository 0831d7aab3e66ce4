/*
 * Runs a fade used between scenes. On Awake the object fades from opaque to clear over `duration`
 * and is deactivated after twice that time. The static Activate makes it visible again, fades it
 * in, and loads the given scene once the fade-in ends. Only the most recently awakened instance is
 * kept in the static field, which is cleared on destroy, so Activate does nothing when no instance
 * is alive.
 */
using UnityEngine;

public class DestroyWithAlpha : MonoBehaviour
{
    private static DestroyWithAlpha instance;
    public float duration = 1f;
    private string SCENE = string.Empty;

    private void Awake()
    {
        DestroyWithAlpha.instance = this;
        TweenAlpha.Set(this.gameObject, 1f);
        TweenAlpha tweenAlpha = TweenAlpha.Create(this.gameObject);
        tweenAlpha.fromAlpha = 1f;
        tweenAlpha.toAlpha = 0.0f;
        tweenAlpha.duration = this.duration;
        tweenAlpha.Play();
        // Waiting twice the duration lets the fade-out finish before the object is hidden.
        this.Invoke("Disable", this.duration * 2f);
    }

    private void Enable(string scene)
    {
        this.SCENE = scene;
        // The start's pending Disable would hide the fade-in.
        this.CancelInvoke("Disable");
        // The object may have been deactivated by Disable, so it is re-enabled before the fade-in
        // tween starts.
        this.gameObject.SetActive(true);
        TweenAlpha tweenAlpha = TweenAlpha.Create(this.gameObject);
        tweenAlpha.fromAlpha = 0.0f;
        tweenAlpha.toAlpha = 1f;
        tweenAlpha.duration = this.duration;
        tweenAlpha.Play();
        this.Invoke("LoadLevel", this.duration);
    }

    private void LoadLevel()
    {
        Application.LoadLevel(this.SCENE);
    }

    private void Disable()
    {
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        DestroyWithAlpha.instance = null;
    }

    public static void Activate(string scene)
    {
        if (DestroyWithAlpha.instance == null)
            return;
        DestroyWithAlpha.instance.Enable(scene);
    }
}
