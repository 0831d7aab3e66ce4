/*
 * Picks which sprite collection supplies each named sprite for one of three sets, and returns that
 * set's map text. Awake optionally parses assetCompare into a table from name to three layer
 * numbers; Init then picks the set, 1 to 3, used by GetMaps, SetLayerSprite and SpriteExists. With
 * the table, a sprite's entry for the set says whether it comes from the original collection or
 * from layer 1, 2 or 3. Without the table, every sprite comes from the set's own layer collection.
 * Background and original sprites are set directly, whatever the set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class DataController : MonoBehaviour {

    public tk2dSpriteCollectionData dataLayer1;
    public tk2dSpriteCollectionData dataLayer2;
    public tk2dSpriteCollectionData dataLayer3;

    public tk2dSpriteCollectionData dataOriginal;
    public tk2dSpriteCollectionData dataBackground;
	
	public TextAsset assetCompare;
	
	public TextAsset assetMaps1;
	public TextAsset assetMaps2;
	public TextAsset assetMaps3;
    public TextAsset assetTexts;

	/// <summary>
	/// Init must set 1, 2 or 3 before the lookups. At 0, GetMaps returns null and, with the table,
	/// SetLayerSprite reads indexes[-1], which throws.
	/// </summary>
	private int index;
	
	private Dictionary<string, Indexer> comp;
	
	private class Indexer
	{
        /// <summary>
        /// Slot k-1 holds the layer for set k, where 0 means the original collection.
        /// </summary>
        public int[] indexes = new int[3];
        public Indexer(int i1, int i2, int i3) {
            indexes[0] = i1;
            indexes[1] = i2;
            indexes[2] = i3;
        }
	}

	void Awake()
	{
		if(assetCompare != null)
		{
			comp = new Dictionary<string, Indexer>();
			
			StringReader sr = new StringReader(assetCompare.text);
			string line = sr.ReadLine();
			while(line != null)
			{
				// Each line is "name a b c", split on single spaces. An empty line, a line with
				// fewer than four fields, a non-numeric field or a repeated name throws, since Add
				// rejects duplicate keys.
				string[] fields = line.Split(' ');
				if(fields != null)
				{
					comp.Add(fields[0], new Indexer(Convert.ToInt16(fields[1]), Convert.ToInt16(fields[2]), Convert.ToInt16(fields[3])));
				}
				line = sr.ReadLine();
			}
		}
	}
	
	public void Init(int index)
	{
		this.index = index;
	}
	
    public TextAsset GetMaps()
	{
		if(index == 1) return assetMaps1;
		if(index == 2) return assetMaps2;
		if(index == 3) return assetMaps3;
		return null;
	}

    public TextAsset GetTexts()
    {
        return assetTexts;
    }

    public void SetBackground(tk2dSprite sprite)
    {
        sprite.SetSprite(dataBackground, "background");
    }

	public void SetLayerSprite(tk2dSprite sprite, string name)
	{
		if(assetCompare != null)
		{
			Indexer entry = null;
			// A name missing from the table leaves entry null, so check SpriteExists first.
			comp.TryGetValue(name, out entry);

            // For the line "door 0 2 1" and set 2, indexes[1] is 2, so the sprite comes from
            // dataLayer2.
            int layer = entry.indexes[index - 1];

            if (layer == 0) sprite.SetSprite(dataOriginal, name);
            else if (layer == 1) sprite.SetSprite(dataLayer1, name);
            else if (layer == 2) sprite.SetSprite(dataLayer2, name);
            else if (layer == 3) sprite.SetSprite(dataLayer3, name);
        }
		else
		{
			// An index outside 1 to 3 leaves the sprite unchanged.
			if(index == 1) sprite.SetSprite(dataLayer1, name);
			if(index == 2) sprite.SetSprite(dataLayer2, name);
			if(index == 3) sprite.SetSprite(dataLayer3, name);
        }
    }

	public bool SpriteExists(string name)
	{
		if(assetCompare != null)
		{
			return comp.ContainsKey(name);
		}
		else
		{
			// A miss is found by comparing the result with the -1 fallback passed in.
			if(index == 1) return dataLayer1.GetSpriteIdByName(name, -1) != -1;
			if(index == 2) return dataLayer2.GetSpriteIdByName(name, -1) != -1;
			if(index == 3) return dataLayer3.GetSpriteIdByName(name, -1) != -1;
			
			return false;
		}
	}

    public void SetOriginalSprite(tk2dSprite sprite, string name)
    {
        sprite.SetSprite(dataOriginal, name);
    }
}
