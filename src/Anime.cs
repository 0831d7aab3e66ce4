/*
 * Static helpers that each add a new tween component to a game object, set its start, end and
 * duration, and start it. A component is added on every call, so repeated calls on one object
 * stack tweens rather than replace one.
 */
using UnityEngine;

public class Anime : MonoBehaviour
{
	public static void AddScale(GameObject go, float fromScale, float toScale, float duration)
	{
		TweenScale anime_scale = go.AddComponent<TweenScale>();
		anime_scale.from = new Vector3(fromScale, fromScale, fromScale);
		anime_scale.to = new Vector3(toScale, toScale, toScale);
		anime_scale.duration = duration;
        anime_scale.Play(true);
	}

	public static void AddScale(GameObject go, Vector3 fromScale, Vector3 toScale, float duration)
	{
        TweenScale anime_scale = go.AddComponent<TweenScale>();
		anime_scale.from = fromScale;
        anime_scale.to = toScale;
		anime_scale.duration = duration;
        anime_scale.Play(true);
	}

	public static void AddAlpha(GameObject go, float fromAlpha, float toAlpha, float duration)
	{
		// Only the alpha tween is built with TweenAlpha.Create instead of AddComponent, and it is
		// played with no argument.
		TweenAlpha anime_alpha = TweenAlpha.Create(go);
		anime_alpha.fromAlpha = fromAlpha;
		anime_alpha.toAlpha = toAlpha;
		anime_alpha.duration = duration;
		anime_alpha.Play();
	}

	public static TweenPosition AddTransition(GameObject go, Vector3 from, Vector3 to, float duration)
	{
		TweenPosition transition = go.AddComponent<TweenPosition>();
		transition.from = from;
		transition.to = to;
		transition.duration = duration;
        transition.Play(true);
        // Returned so the caller can keep hold of the position tween.
        return transition;
	}
}
