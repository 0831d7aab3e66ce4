// Stand-in for the tk2d sprite toolkit's sprites and text: no drawing, only the state the host prints.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;
	public string spriteName;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string name)
	{
		if (Collection == null)
		{
			spriteName = name;
		}
		else
		{
			SetSprite(Collection, name);
		}
	}

	public void SetSprite(tk2dSpriteCollectionData collection, string name)
	{
		int id = collection.GetSpriteIdByName(name, -1);
		if (id < 0)
		{
			Host.Print("tk2d: no sprite \"" + name + "\" in the collection of " + gameObject.name);
			return;
		}
		SetSprite(collection, id);
	}

	public void SetSprite(tk2dSpriteCollectionData collection, int id)
	{
		Collection = collection;
		spriteId = id;
		spriteName = collection.GetSpriteDefinition(id).name;
	}

	public Bounds GetUntrimmedBounds()
	{
		Vector2 size = Collection != null ? Collection.GetSpriteDefinition(spriteId).size : Vector2.zero;
		return new Bounds(Vector3.zero, new Vector3(size.x * scale.x, size.y * scale.y, 0));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	/// <summary>
	/// Does nothing in this stub, while tk2d's Commit rebuilds the mesh from the text.
	/// </summary>
	public void Commit()
	{
	}
}
