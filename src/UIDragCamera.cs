/*
 * Forwards press, drag and scroll events from this object to a UIDraggableCamera, but only while
 * this component is enabled and its object is active. Awake resolves which camera to use: if a
 * serialized target is set, it takes that object's UIDraggableCamera or adds one, then clears
 * target. Otherwise it searches this object and its parents.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Drag Camera")]
[ExecuteInEditMode]

public class UIDragCamera : IgnoreTimeScale
{
    /// <summary>
    /// This field is read only in Awake and is set to null once used.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private Component target;

    public UIDraggableCamera draggableCamera;

    private void Awake()
    {
        if (target != null)
        {
            if (draggableCamera == null)
            {
                draggableCamera = target.GetComponent<UIDraggableCamera>();
                if (draggableCamera == null) draggableCamera = target.gameObject.AddComponent<UIDraggableCamera>();
            }
            // Clearing target means later Awake calls skip this branch and keep the camera already
            // assigned.
            target = null;
        }
        else if (draggableCamera == null)
        {
            draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
        }
    }

    private void OnPress(bool isPressed)
    {
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Press(isPressed);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }
    }

    private void OnScroll(float delta)
    {
        if (enabled && gameObject.active && draggableCamera != null)
        {
            draggableCamera.Scroll(delta);
        }
    }
}
