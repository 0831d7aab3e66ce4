/*
 * On screens narrower than 2048:1200, squashes y scale at Awake so the 2048x1200 layout fits the
 * screen width; wider screens are untouched.
 */
using UnityEngine;

public class AntiscaleIPhone : MonoBehaviour
{
    private const float GAME_WIDTH = 2048f;
    private const float GAME_HEIGHT = 1200f;

    void Awake()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        float aspectRatio = screenWidth / screenHeight;

        float gameRatio = GAME_WIDTH / GAME_HEIGHT;

        if (aspectRatio < gameRatio) {
            // For 1024x768: 1.333 < 1.707, height 1024*1200/2048 = 600, y scale 600/768 = 0.78125.
            // x and z become 1 whatever they were.
            float gameHeightProposed = screenWidth * GAME_HEIGHT / GAME_WIDTH;
            float yScaleProposed = gameHeightProposed / screenHeight;
            transform.localScale = new Vector3(1f, yScaleProposed, 1f);
        }
    }
}
