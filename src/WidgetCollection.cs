/*
 * Fills a level's collection card. The title comes from Texts.LevelName[levelNo]. Each image p
 * loads "Level_<levelNo>/Original/<p+1>", is scaled to fit within 100 by 100 without being
 * enlarged, and is tinted by whether Game.current.Finded(levelNo, p) is true.
 */
using UnityEngine;

public class WidgetCollection : MonoBehaviour
{
    public tk2dSprite[] images;
    public tk2dTextMesh title;
    static UnityEngine.Color colorEnabled = new UnityEngine.Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Images not yet found are drawn as translucent black with alpha 190/255.
    /// </summary>
    static UnityEngine.Color colorDisabled = new UnityEngine.Color(0, 0, 0, 190f/255f);

    public void Prepare(int levelNo)
    {
        title.text = Texts.Get(Texts.LevelName[levelNo]);
        title.Commit();

        for (int p = 0; p < images.Length; p++)
        {
            int id = p + 1;
            // Scale is reset before loading and measuring, so an earlier fit factor does not carry
            // into this one.
            images[p].scale = new Vector3(1, 1, 1);
            Utils.Load(images[p], "Level_" + levelNo + "/Original/" + id);
            Bounds bounds = images[p].GetUntrimmedBounds();
            // Example: bounds of 200x80 give min(0.5, 1.25, 1) = 0.5; bounds of 50x40 give min(2,
            // 2.5, 1) = 1, so small images are never enlarged.
            float fit = Mathf.Min(Mathf.Min(100 / bounds.size.x, 100 / bounds.size.y), 1);
            images[p].scale = new Vector3(fit, fit, fit);
            images[p].color = Game.current.Finded(levelNo, p) ? colorEnabled : colorDisabled;
        }
    }
}
