/*
 * Once at start, loads the image file at url through WWW and sets it as the main texture of every
 * material in the sprite collection data.
 */
using UnityEngine;
using System.Collections;

public class TextureLoader : MonoBehaviour {

    public string url = "/Users/user/SKYPE/DOWN/wonderland_1.png";
    public tk2dSpriteCollectionData data;

	IEnumerator Start()
	{
        WWW www = new WWW("file://" + url);
		yield return www;
		foreach(Material material in data.materials) 
		{
			material.mainTexture = www.texture;
		}
	}
}
