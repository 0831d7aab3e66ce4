/*
 * Spins the object about its y axis at speed degrees per second.
 */
using UnityEngine;

public class InfiniteRotation : MonoBehaviour {
    public float speed = 10;
	
    void Update() {
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
    }
}
