/*
 * Represents a hidden object with a hit rectangle, a hint animation and a removal animation. The
 * first init builds the rect that contains tests. ShowHint plays a yellow flash with a large scale
 * pop. Destroy plays a smaller pop while fading to transparent, then removes the object after
 * three seconds.
 */
using UnityEngine;
using System;

public class HOItem : MonoBehaviour
{
	[HideInInspector]
	public Item		item;
	[HideInInspector]
	public HOItem	hiddenObject; // For Shadow items
	[HideInInspector]
	public bool		isShadow = false; // For Shadow items
	[HideInInspector]
	public string	name;
	[HideInInspector]
	public int		index = 0;
	
	private Rect		rect;
	private Transform	trans;

	private float		destroyTime = 0f;

	private tk2dSprite sprite;

	private Vector3		localScale = Vector3.zero;

	void Awake()
	{
		trans = this.transform;
		sprite = GetComponent<tk2dSprite>();
	}

	public void init(string name, int index, Transform position, Bounds bounds, Item item)
	{
		this.name = name;
		this.index = index;
		// The hit rect extends left and down from position plus extents, at least 60 each way;
		// e.g. position (100, 200) and size 40 by 100 give x 60..120 and y 150..250.
		float x = position.localPosition.x + bounds.extents.x;
		float y = position.localPosition.y + bounds.extents.y;

		float w = Mathf.Max(bounds.size.x, 60f);
		float h = Mathf.Max(bounds.size.y, 60f);

		this.rect = new Rect(x - w, y - h, w, h);
		this.item = item;
	}

	public void init(Item item)
	{
		this.item = item;
	}

	public void ShowHint()
	{
		// Vector3.zero marks the rest scale as not yet captured, so it is read only once and every
		// pop returns to it.
		if (localScale == Vector3.zero)
		{
			localScale = transform.localScale;
		}
		
		this.Anime(3f, 255f);
	}
	
	private void Anime(float duration, float toAlpha)
	{
		TweenColor color = TweenColor.Create(gameObject);
		color.fromColor = Color.yellow;
		color.toColor = Color.white;
		color.toColor.a = toAlpha;
		color.duration  = duration;
		color.Play();

		TweenScale scale = gameObject.GetComponent<TweenScale>();
		if (scale == null) {
			scale = gameObject.AddComponent<TweenScale>();
		}
		scale.Reset();
		
		if (localScale == Vector3.zero)
		{
			localScale = transform.localScale;
		}

		if (toAlpha == 0f)
		{
			scale.from = new Vector3(localScale.x + 0.1f, localScale.y + 0.1f, localScale.z + 0.1f);
		}
		else
		{
			scale.from = new Vector3(localScale.x + 0.5f, localScale.y + 0.5f, localScale.z + 0.5f);
		}
		scale.to = localScale;
		scale.duration = duration;
		scale.Play(true);

		Vector3 pos = transform.localPosition;
		// Moves the item to z -3 while it animates.
		transform.localPosition = new Vector3( pos.x, pos.y, -3f);
	}
	
	public void SetShadowMaterial(Material material)
	{
		gameObject.renderer.material = material;
	}
	
	public bool contains(float x, float y)
	{
		return rect.Contains(new Vector2(x, y));
	}

	public void Destroy()
	{
		this.Anime(3f, 0f);
		Destroy(gameObject, 3f);
	}
}
