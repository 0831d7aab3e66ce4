/*
 * Component that exposes one float, positionX, to the inspector.
 */
using UnityEngine;

public class AntiscalePosition : MonoBehaviour
{
	public float positionX;

    void Start()
	{
    }
}
