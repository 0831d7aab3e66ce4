/*
 * On OnActivate, shows or hides target through NGUITools.SetActive, flipping the checkbox state
 * when inverse is set.
 */
using System;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Checkbox Controlled Object")]

public class UICheckboxControlledObject : MonoBehaviour
{
    public GameObject target;
    public bool inverse = false;

    private void OnActivate(bool isActive)
    {
        if (target != null) NGUITools.SetActive(target, inverse ? !isActive : isActive);
    }
}
