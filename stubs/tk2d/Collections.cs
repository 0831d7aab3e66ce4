// Stand-in for the tk2d sprite toolkit's sprite collections: names and sizes, no atlas.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	public Vector2 size;
	public Vector3[] normals;
}

public class tk2dSpriteCollectionData
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	// One atlas material, as a collection built in the editor has.
	public Material[] materials = { new Material() };

	public int GetSpriteIdByName(string name, int fallback)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		return fallback;
	}

	public tk2dSpriteDefinition GetSpriteDefinition(int id)
	{
		return id >= 0 && id < spriteDefinitions.Length ? spriteDefinitions[id] : null;
	}

	// Host helper: a collection of 100x100 sprites with these names.
	public static tk2dSpriteCollectionData Create(params string[] names)
	{
		tk2dSpriteCollectionData data = new tk2dSpriteCollectionData();
		data.spriteDefinitions = new tk2dSpriteDefinition[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			data.spriteDefinitions[i] = new tk2dSpriteDefinition { name = names[i], size = new Vector2(100, 100) };
		}
		return data;
	}
}

public class tk2dSpriteCollectionSize
{
	public static tk2dSpriteCollectionSize Explicit(float orthoSize, float targetHeight)
	{
		return new tk2dSpriteCollectionSize();
	}
}

namespace tk2dRuntime
{
	public static class SpriteCollectionGenerator
	{
		public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
		{
			tk2dSpriteCollectionData data = tk2dSpriteCollectionData.Create(texture.name);
			data.spriteDefinitions[0].size = new Vector2(region.width, region.height);
			return data;
		}
	}
}
