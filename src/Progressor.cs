/*
 * Drives the width of a progress bar drawn by a tk2d tiled sprite, a sliced sprite, or both.
 * SetProgress maps count/maxCount onto a width from 0 to Max. With delayMode on, Update eases the
 * width toward that target; with it off, the width is applied at once.
 */
using UnityEngine;

public class Progressor : MonoBehaviour
{
    public tk2dTiledSprite progressor;
    public tk2dSlicedSprite progressor2;
    public int Max;
    Vector2 dimens;
    float targetWidth;
    float new_x;
    public bool delayMode = true;

    void Awake()
    {
        if (progressor != null) { dimens  = progressor.dimensions; }
        // When both sprites are assigned, the sliced sprite's dimensions become the starting size
        // used for both.
        if (progressor2 != null) { dimens = progressor2.dimensions; }
    }

    void Update()
    {
        if (delayMode)
        {
            // Easing stops within 1 unit of the target, so the bar can rest up to a unit short of
            // it.
            if (Mathf.Abs(dimens.x - targetWidth) > 1)
            {
                // The factor deltaTime*2 gives an exponential ease-out. At 60 fps each frame
                // closes about 3.3% of the remaining gap.
                dimens.x = Mathf.Lerp(dimens.x, targetWidth, Time.deltaTime * 2);
                if (progressor != null) { progressor.dimensions = dimens; }
                if (progressor2 != null) { progressor2.dimensions = dimens; }
            }
        }
    }

    public void SetProgress(int count, int maxCount)
    {
        // This is integer arithmetic, multiplied before dividing, so it truncates once. Example:
        // 3*200/7 = 85.
        targetWidth = count * Max / maxCount;
        if (!delayMode) {
            dimens.x = targetWidth;
            if (progressor != null) { progressor.dimensions = dimens; }
            if (progressor2 != null) { progressor2.dimensions = dimens; }
        }
    }

    public void SetProgress(float count, float maxCount)
    {
        // The float overload keeps the fraction. Example: 3f*200/7f ≈ 85.71.
        targetWidth = count * Max / maxCount;
        if (!delayMode)
        {
            dimens.x = targetWidth;
            if (progressor != null) { progressor.dimensions = dimens; }
            if (progressor2 != null) { progressor2.dimensions = dimens; }
        }
    }
}
