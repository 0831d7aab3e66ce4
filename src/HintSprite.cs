/*
 * Plays a burst of twelve large and twelve small stars around a point. Show places them on a
 * circle of radius 600 and gives each a random speed factor. Update then moves them for three
 * seconds before parking them at z 10. Start must have run before Show, because Show writes into
 * the arrays Start creates, and stars and starsSmall need at least COUNT entries.
 */
using UnityEngine;

public class HintSprite : MonoBehaviour {
    public Transform[] stars;
    public Transform[] starsSmall;

    const int COUNT = 12;
    const int RADIUS_MIN = 100;
    const int RADIUS_MAX = 600;
    const float ANIME_TIME = 3;
    const float FLY_TIME = 1;

    /// <summary>
    /// Per-star radius factors: about 0.98 to 1.02 for the large stars and 0.70 to 1.30 for the
    /// small ones.
    /// </summary>
    private float[] velocity;
    private float[] velocitySmall;

    private float cx;
    private float cy;

    private float show_time = 0;
    private float last_time = 0;

    private bool showMe = false;
    private Vector3 position = new Vector3(0, 0, -3);


    void Start () {
        velocity = new float[COUNT];
        velocitySmall = new float[COUNT];
    }

    void Update () {
        if (showMe) {
            show_time += Time.deltaTime;

            if (show_time < ANIME_TIME) {
                showMe = true;
                
                // The pattern turns 500 degrees per second, and large star i sits 30 times i
                // degrees further on, so twelve stars fill the circle.
                float start = show_time * 500;
                float r = RADIUS_MIN;

                // The radius shrinks from 600 to 100 over the first second along a square curve,
                // holds at 100 for the next second, then grows back; at 0.5 s it is 100 + 500 *
                // 0.25 = 225.
                if (show_time <= 1f) {
                    r = RADIUS_MIN + (RADIUS_MAX - RADIUS_MIN) * Mathf.Pow((1 - show_time / FLY_TIME), 2); 
                } else if (show_time <= 2f) {
                    r = RADIUS_MIN;
                } else {
                    r = RADIUS_MIN + (RADIUS_MAX - RADIUS_MIN) * Mathf.Pow((show_time - 2f) / FLY_TIME, 2);
                }

                for (int i = 0; i < COUNT; i++) {
                    float v = velocity[i];
                    position.x = cx + r * v * Mathf.Cos(Mathf.Deg2Rad * start);
                    position.y = cy + r * v * Mathf.Sin(Mathf.Deg2Rad * start);
                    stars[i].localPosition = position;

                    start += 30;
                    // Small stars turn the opposite way, each at its own angle and radius factor.
                    float newStart = -start * velocitySmall[i];
                    float lr = r * velocitySmall[i];
                    
                    position.x = cx + lr * Mathf.Cos(Mathf.Deg2Rad * newStart);
                    position.y = cy + lr * Mathf.Sin(Mathf.Deg2Rad * newStart);

                    starsSmall[i].localPosition = position;
               }
            } else {
                // After ANIME_TIME the stars move to z 10, and Update does nothing more until the
                // next Show.
                showMe = false;

                position.z = 10f;

                for (int i = 0; i < COUNT; i++) {
                    stars[i].localPosition = position;
                    starsSmall[i].localPosition = position;  
                }
            }
        }
    }

    public void Show (float x, float y) {
        cx = x;
        cy = y;

        show_time = 0;

        float start = 0;

        position.z = -10;

        for (int i = 0; i < COUNT; i++) {
            position.x = cx + RADIUS_MAX * Mathf.Cos(Mathf.Deg2Rad * start);
            position.y = cy + RADIUS_MAX * Mathf.Sin(Mathf.Deg2Rad * start);
          
            stars[i].localPosition = position;
            velocity[i] = (float)RND.Range(98, 102) / 100;
            
            start += 30f;
            // Small stars start at random angles; values up to 3600 degrees wrap many times around
            // the circle.
            float newStart = RND.Range(0, 3600);
            
            position.x = cx + RADIUS_MAX * Mathf.Cos(Mathf.Deg2Rad * newStart);
            position.y = cy + RADIUS_MAX * Mathf.Sin(Mathf.Deg2Rad * newStart);

            starsSmall[i].localPosition = position;
            velocitySmall[i] = (float)RND.Range(70, 130) / 100;
        }

        showMe = true;
    }

    

}
