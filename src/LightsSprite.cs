/*
 * Animates a small light that circles its parent, optionally leaving a trail. Start picks a random
 * direction, start angle, speed and radius, and Update orbits while roundMode is set. Kamikadze
 * switches it to a flight, and Update follows a cubic Bezier to a hidden object for one second. On
 * arrival it reparents the light to that object, spawns the bomb prefab there and calls the
 * object's Hint1. The light then orbits again at the object's radius.
 */
using UnityEngine;

using System;


public class LightsSprite : MonoBehaviour {
    /// <summary>
    /// Current orbit radius and the radius it grows toward; r rises by speed / 2 per second until
    /// it reaches rTo.
    /// </summary>
    private float r;
    private float rTo;
    public bool marketMode;

    public tk2dSprite sprite;

    public TrailRenderer trail;

    private Transform trans;
    private Vector3 startPoint;
    private Vector3 endPoint;
    private Vector3 position = new Vector3();
    private float angle;
    /// <summary>
    /// Degrees per second while orbiting, but during the flight the duration in seconds that term
    /// is divided by.
    /// </summary>
    private float speed;
    private float startTime;
    private float journeyLength;

    private int sign;

    private int step = 0;
    private Transform parent;

    private HiddenObject ho;
    private GameObject bombPrefab;

    private bool roundMode = true;

    private Vector3 p0, p1, p2, p3;
    /// <summary>
    /// Seconds spent in the Kamikadze flight.
    /// </summary>
    public float term;


    void Start () {
        trans = transform;
        position = transform.localPosition;
        
        // sign picks the orbit direction; a negative sign also mirrors the sprite further down in
        // Start.
        sign = RND.TrueFalse() ? 1 : -1;

        angle = RND.Range(0, 360) * sign;
        speed = RND.Range(30, 60);

        // roundMode is still true here, so r starts between 10 and 25.
        r = (roundMode ? RND.Range(10, 25) : 25);

        // marketMode overrides the random setup with a radius of 15, sign -1 and speed 50.
        if (marketMode) {
            r = 15f;
            sign = -1;
            speed = 50;
        }

        rTo = r;
        
        if (sign < 0) {
            sprite.scale = new Vector3 (-1, 1, 1);
        }
    }

    void Update () { 
        if (roundMode) {
            if (r < rTo) {
                r += Time.deltaTime * speed / 2;
                
                if (r > rTo) {
                    r = rTo;
                }
            } 
            
            // Positions are relative to the parent, so the light circles the parent's origin at z
            // -5.
            angle += sign * speed * Time.deltaTime;
            
            position.x = r * Mathf.Cos(Mathf.Deg2Rad * angle);
            position.y = r * Mathf.Sin(Mathf.Deg2Rad * angle);
            position.z = -5;
            trans.localPosition = position;
        } else {
            term += Time.deltaTime;
            float progress = term / speed;
            
            // Runs once, because setting roundMode sends the next frames to the orbit branch. With
            // r at 1 and rTo at the object's radius, the light spirals outward at 125 units per
            // second while turning 250 degrees per second.
            if (progress > 1) {
                r = 1;
                rTo = ho.GetRadius();
                
                trans.parent = ho.gameObject.transform;
                speed = 250;
                roundMode = true;

                GameObject explosion = (GameObject)Instantiate(bombPrefab);
                explosion.transform.parent = ho.gameObject.transform;
                explosion.transform.localPosition = new Vector3(0, 0, -150f);

                ho.Hint1();
            }
            else {
                position = CalculateBezierPoint(progress, p0, p1, p2, p3);
                
                trans.localPosition = position;
            }
        }
    }

    /// <summary>
    /// Moves the light to local (0, 0, -30) under parent, then aims the curve at the hidden
    /// object's local position with z kept at -30.
    /// </summary>
    public void Kamikadze (Transform parent, HiddenObject ho, GameObject bomb) {
        this.parent = parent;
        this.ho = ho;
        this.bombPrefab = bomb;

        step = 1; //ITEM_GOES_TO_MIDDLE_OF_SCREEN

        sprite.scale = new Vector3(1, 1, 1);
        trans.localPosition = new Vector3(0, 0, -30);
        trans.parent = parent;
    
        p0 = trans.localPosition;
        p3 = ho.transform.localPosition;
        p3.z = p0.z;
        
        var my = (p0.y + p3.y) / 2f;
        
        
        // Both inner points sit at the middle height, p1 in line with the start and p2 with the
        // end, so the path leaves and arrives moving vertically.
        p1 = new Vector3(p0.x, my, p0.z);
        p2 = new Vector3(p3.x, my, p3.z);
        
        // speed is reused as the flight duration of 1 second.
        speed = 1f;

        roundMode = false;

        if (trail != null) {
            trail.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same cubic Bezier as in HiddenObject: t 0 gives p0 and t 1 gives p3.
    /// </summary>
    private Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        float u = 1f - t;
        float tt = t*t;
        float uu = u*u;
        float uuu = uu * u;
        float ttt = tt * t;
        
        Vector3 p = uuu * p0;
        p += 3f * uu * t * p1;
        p += 3f * u * tt * p2;
        p += ttt * p3;
        
        return p;
    }

    
    void UpdatePosition () {
        if (step == 1) { // ITEM_GOES_TO_MIDDLE_OF_SCREEN
            startPoint = trans.localPosition;
            endPoint = new Vector3(0, 0, -1);

            speed = 500;

        } else if (step == 2) { // ITEM_GOES_TO_EXPLOSION_PLACE
            trans.parent = parent;
            startPoint = trans.localPosition;
            endPoint = new Vector3(750, -425, startPoint.z);
            speed = 500;
            
        } else if (step == 3) { // ITEM_GOES_EXPLODE
            startPoint = trans.localPosition;
            endPoint = new Vector3(ho.gameObject.transform.localPosition.x, ho.gameObject.transform.localPosition.y, startPoint.z);
            speed = 1500;
            

        } else if (step == 4) { // ITEM_ROTATE_OBJECT
            r = ho.GetRadius();
            trans.parent = ho.gameObject.transform;
            speed = 250;
            roundMode = true;

            GameObject explosion = (GameObject)Instantiate(bombPrefab);
            explosion.transform.parent = ho.gameObject.transform;
            explosion.transform.localPosition = new Vector3(0, 0, -150f);
            ho.Hint1();
            
            return;
        } else {
            return;
        }
        
        startTime = Time.time;
        journeyLength = Vector3.Distance(startPoint, endPoint);
    }
    
    private void Kill() {
        GetComponent<MeshRenderer>().enabled = false;

        Destroy(gameObject, 1);
        
    }
}
