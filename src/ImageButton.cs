/*
 * Swaps the icon to pressedImage while the tk2dButton on the same object is held, and back to
 * defaultImage on release.
 */
using UnityEngine;

public class ImageButton : MonoBehaviour {
    public tk2dSprite icon;
    public string pressedImage;
    public string defaultImage;

    private void Start () {
        var b = GetComponent<tk2dButton>();
        b.ButtonDownEvent += HandleButtonButtonDownEvent;
        b.ButtonUpEvent += HandleButtonButtonUpEvent;
    }

    void HandleButtonButtonUpEvent (tk2dButton source)
    {
        icon.SetSprite(defaultImage);
    }

    void HandleButtonButtonDownEvent (tk2dButton source)
    {
        icon.SetSprite(pressedImage);
    }
}
