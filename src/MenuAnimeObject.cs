/*
 * Moves a menu decoration around a fixed rectangle and spins it. Start chooses a random speed and
 * spin rate, a start position from RND.Range(0,2200)-1100 and RND.Range(0,1400)-700 (centred on
 * the local origin), and a diagonal direction. Update then moves it each frame, bounces it off the
 * edges at ±1100 and ±700, and reverses the spin on every bounce.
 */
using System;
using UnityEngine;

public class MenuAnimeObject : MonoBehaviour
{
    public float speed =100;
    public float rotateSpeed = 10;
    private Vector3 currentPosition;
    private float x;
    private float y;
    private float dx;
    private float dy;

    // Use this for initialization
    void Start ()
    {
        speed = RND.Range(5, 10);
        // The spin is half the speed, and RND.Sign picks its direction.
        rotateSpeed = RND.Sign() * speed/2;
        x = RND.Range(0,2200) - 1100;
        y = RND.Range(0,1400) - 700;
        dx = RND.TrueFalse() ? 1 : -1;
        dy = RND.TrueFalse() ? 1 : -1;
        // The current local position is copied first so that z is kept and only x and y are
        // overwritten.
        currentPosition = transform.localPosition;
        currentPosition.x = x;
        currentPosition.y = y;
        transform.localPosition = currentPosition;
    }

    // Update is called once per frame
    void Update()
    {
        x += dx * speed * Time.deltaTime;
        y += dy * speed * Time.deltaTime;
        // Each test also checks the direction, so a bounce fires once. After dx flips, x can stay
        // past 1100 for another frame, but dx > 0 is then false, so the spin is not flipped back.
        if ( x > 1100 && dx > 0) { dx = -1; rotateSpeed = -rotateSpeed; }
        if (x < -1100 && dx < 0) { dx = 1; rotateSpeed = -rotateSpeed; }
        if (y > 700 && dy > 0) { dy = -1; rotateSpeed = -rotateSpeed; }
        if (y < -700 && dy < 0) { dy = 1; rotateSpeed = -rotateSpeed; }
        currentPosition.x = x;
        currentPosition.y = y;
        transform.localPosition = currentPosition;
        transform.Rotate(Vector3.forward * Time.deltaTime * rotateSpeed);
    }
}
