/*
 * Caches the tk2dSprite on the same GameObject in Awake. SIZE holds a collection size made by
 * tk2dSpriteCollectionSize.Explicit(1, 640).
 */
using UnityEngine;

public class TextureLoaderSprite : MonoBehaviour
{
    static tk2dSpriteCollectionSize SIZE = tk2dSpriteCollectionSize.Explicit(1, 640);
    public string name;
    private tk2dSprite sprite;

    void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
    }
}
