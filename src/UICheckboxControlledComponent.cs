/*
 * Responds to the checkbox's OnActivate message by enabling or disabling target, inverted when
 * inverse is set, and does so only while this component is enabled.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Checkbox Controlled Component")]

public class UICheckboxControlledComponent : MonoBehaviour
{
    public MonoBehaviour target;
    public bool inverse = false;

    private void OnActivate(bool isActive)
    {
        if (enabled && target != null)
        {
            target.enabled = inverse ? !isActive : isActive;
        }
    }
}
