/*
 * Static helpers for tk2d sprites and tweens: they load a texture from TextureHolder into a
 * one-sprite runtime collection, set a sprite's shader and colour, and get or add tween
 * components.
 */
using UnityEngine;

public class Utils {
	/// <summary>
	/// One explicit size shared by every collection generated here.
	/// </summary>
	static tk2dSpriteCollectionSize SIZE = tk2dSpriteCollectionSize.Explicit(1f,1f);

	public static Vector3 Copy(Vector3 v)
	{
		return new Vector3(v.x,v.y,v.z);
	}

	public static void SetShader(tk2dSprite sprite,Shader shader,Color color)
	{
		// renderer.material gives this renderer its own material instance, so objects sharing the
		// original material keep their shader.
		sprite.gameObject.renderer.material.shader = shader;
		sprite.gameObject.renderer.material.color = color;
	}

	public static bool Load(tk2dSprite sprite,string path)
    {
		Texture texture = TextureHolder.GetTexture(path);
        if (texture != null)
        {
			// The region is the whole texture and the anchor its centre, e.g. 256x128 gives anchor
			// (128,64); the one sprite is index 0, which SetSprite uses.
			tk2dSpriteCollectionData collection = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture, SIZE, new Rect(0, 0, texture.width, texture.height), new Vector2(texture.width / 2, texture.height / 2));
			texture.wrapMode = TextureWrapMode.Clamp;
			texture.filterMode = FilterMode.Bilinear;
	        sprite.SetSprite(collection, 0);
            return true;
        }
        // A missing texture is logged and returns false, leaving the sprite unchanged.
        Debug.Log("texture not found: " + path);
        return false;
    }

	public static bool LoadWithNormals(tk2dSprite sprite,string path)
    {
		Texture texture = TextureHolder.GetTexture(path);
        if (texture != null)
        {
			tk2dSpriteCollectionData collection = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(texture, SIZE, new Rect(0, 0, texture.width, texture.height), new Vector2(texture.width / 2, texture.height / 2));
			tk2dSpriteDefinition def = collection.GetSpriteDefinition(0);
			if(def!=null)
			{
				// All four quad normals point toward -z; unlike Load, this leaves the texture's
				// wrap and filter modes as they were.
				def.normals = new Vector3[]
				{
					new Vector3(0,0,-0.9999999f),
					new Vector3(0,0,-0.9999999f),
					new Vector3(0,0,-0.9999999f),
					new Vector3(0,0,-0.9999999f)
				};
			}
			
	        sprite.SetSprite(collection, 0);
            return true;
        }
        Debug.Log("texture not found: " + path);
        return false;
    }

	public static TweenRotation GetRotation(GameObject go)
	{
		// Reuses an existing tween, so repeated calls don't stack components.
		TweenRotation tween = go.GetComponent<TweenRotation>();
		if (tween == null)
		{
			tween = go.AddComponent<TweenRotation>();
		}
		return tween;
	}

	public static TweenScale GetScale(GameObject go)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null)
		{
			tween = go.AddComponent<TweenScale>();
		}
		return tween;
	}
}
