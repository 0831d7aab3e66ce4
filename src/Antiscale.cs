/*
 * Widens an object's x scale once at Start by the screen's long-to-short side ratio divided by
 * 1024/600, on a tk2dSprite's own scale or else on the transform.
 */
using UnityEngine;

public class Antiscale : MonoBehaviour
{
    public bool isTk2dSprite;

    Vector3 newScale;

    void Start()
    {
        float min = Mathf.Min(Screen.height, Screen.width);
        float max = Mathf.Max(Screen.height, Screen.width);

        Vector3 scale = transform.localScale;

        if(isTk2dSprite)
        {
            tk2dSprite sprite = GetComponent<tk2dSprite>();

            // On a 1920x1080 screen the factor is 1920*600/(1080*1024) ≈ 1.042; a 1024x600 screen
            // gives exactly 1. Min and max make orientation irrelevant.
            newScale = new Vector3(max * 600 / (min * 1024) * sprite.scale.x, sprite.scale.y, sprite.scale.z);
            sprite.scale = newScale;
        }
        else
        {
            newScale = new Vector3(max * 600 / (min * 1024) * scale.x, scale.y, scale.z);
            transform.localScale = newScale;
        }
    }
}
