/*
 * GetTexture caches each path on first request, a null result included, so a missing texture is
 * not looked up again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads each texture from Resources once.
/// </summary>
public class TextureHolder
{
	static Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

	public static Texture GetTexture(string path)
	{
		Texture texture;
		if (!textures.TryGetValue(path, out texture))
		{
			texture = Resources.Load(path) as Texture;
			textures[path] = texture;
		}
		return texture;
	}
}
