// Replacement for the NGUI tweens: interpolation on the simulated clock, own code.
using System;
using UnityEngine;

/// <summary>
/// UITweener moves a factor by duration each frame, wraps or bounces it by style, eases it and
/// passes it to the subclass's OnUpdate. A Once tween disables itself, then sends callWhenFinished
/// to eventReceiver. Colour and alpha tweens paint through Paint.
/// </summary>
public class IgnoreTimeScale : MonoBehaviour
{
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public bool steeperCurves;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	bool forward = true;

	public void Play()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void Reset()
	{
		factor = forward ? 0f : 1f;
	}

	protected void Update()
	{
		// Time.deltaTime makes time scale apply, unlike NGUI, whose tweens by default run on real
		// time.
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor += forward ? step : -step;
		if (style == Style.Loop)
		{
			factor -= Mathf.Floor(factor);
		}
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			forward = !forward;
		}
		else if (style == Style.Once && (forward ? factor > 0.9999f : factor < 0.0001f))
		{
			// The margin keeps float steps from finishing a frame late.
			factor = forward ? 1f : 0f;
			OnUpdate(Ease(factor));
			// Disabled before the message, so that a receiver may play it again.
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished);
			}
			return;
		}
		OnUpdate(Ease(factor));
	}

	float Ease(float t)
	{
		if (method == Method.EaseIn)
		{
			t = 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			return steeperCurves ? t * t : t;
		}
		if (method == Method.EaseOut)
		{
			t = Mathf.Sin(t * Mathf.PI * 0.5f);
			return steeperCurves ? 1f - (1f - t) * (1f - t) : t;
		}
		if (method == Method.EaseInOut)
		{
			t = (1f - Mathf.Cos(t * Mathf.PI)) * 0.5f;
			return steeperCurves ? t * t * (3f - 2f * t) : t;
		}
		return t;
	}

	protected abstract void OnUpdate(float value);

	// Colour and alpha tweens paint the object's tk2d sprite, else its text mesh.
	internal static void Paint(GameObject go, bool textOnly, Func<Color, Color> change)
	{
		tk2dBaseSprite sprite = textOnly ? null : go.GetComponent<tk2dBaseSprite>();
		if (sprite != null)
		{
			sprite.color = change(sprite.color);
			return;
		}
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		if (text != null)
		{
			text.color = change(text.color);
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float value)
	{
		transform.localPosition = Vector3.Lerp(from, to, value);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float value)
	{
		transform.localScale = Vector3.Lerp(from, to, value);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float value)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, value));
	}
}

public class TweenColor : UITweener
{
	public Color fromColor = Color.white;
	public Color toColor = Color.white;

	public static TweenColor Create(GameObject go)
	{
		return go.AddComponent<TweenColor>();
	}

	protected override void OnUpdate(float value)
	{
		Paint(gameObject, false, c => Color.Lerp(fromColor, toColor, value));
	}
}

public class TweenAlpha : UITweener
{
	public float fromAlpha = 1f;
	public float toAlpha = 1f;

	public static TweenAlpha Create(GameObject go)
	{
		return go.AddComponent<TweenAlpha>();
	}

	public static void Set(GameObject go, float alpha)
	{
		Paint(go, false, c => new Color(c.r, c.g, c.b, alpha));
	}

	protected virtual bool TextOnly
	{
		get { return false; }
	}

	protected override void OnUpdate(float value)
	{
		float alpha = Mathf.Lerp(fromAlpha, toAlpha, value);
		Paint(gameObject, TextOnly, c => new Color(c.r, c.g, c.b, alpha));
	}
}

public class TweenAlphaText : TweenAlpha
{
	public static new TweenAlphaText Create(GameObject go)
	{
		return go.AddComponent<TweenAlphaText>();
	}

	protected override bool TextOnly
	{
		get { return true; }
	}
}
