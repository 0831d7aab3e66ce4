/*
 * Gives a tk2dButton a pressed look. On button down it saves the local position and shifts it by
 * pressOffset, and on button up it restores the saved position. The handlers are attached in Start
 * to the tk2dButton on the same GameObject.
 */
using UnityEngine;

public class TouchableButton : MonoBehaviour
{
    public Vector3 pressOffset;

    private Transform trans;
    private Vector3 restPosition;

    void Start()
    {
        trans = this.transform;
        tk2dButton button = this.GetComponent<tk2dButton>();
        button.ButtonDownEvent += HandleButtonButtonDownEvent;
        button.ButtonUpEvent += HandleButtonButtonUpEvent;
    }

    void HandleButtonButtonUpEvent(tk2dButton source)
    {
        trans.localPosition = restPosition;
    }

    void HandleButtonButtonDownEvent(tk2dButton source)
    {
        // The rest position is captured on every press, so the button may be moved between
        // presses. Before any press it is Vector3.zero.
        restPosition = trans.localPosition;
        trans.localPosition = restPosition + pressOffset;
    }
}
