/*
 * Scrolls a child transform sideways by touch. The touch methods move a target, currentPosition,
 * and Update eases the child toward it, quickly while dragging and slowly afterward. On release,
 * the velocity read from the tracker drives a fling that fades to zero over two seconds.
 */
using UnityEngine;

public class HorizontalScrollView : MonoBehaviour { 
    const int NONE = 0;
    const int MOVE = 1;
    
    int finger_id = -1;
    float width;
    float minX;
    float maxX; 

    public Transform child;

    public Vector3 currentPosition;

    bool touched;
    float velocityX;
    float startVelocityX;
    float startAnimeTime;

    Vector3 downPosition;
    Vector3 startPosition;

    VelocityTracker tracker;
    int mode;
    
    void Start () {
        minX = 0;
        maxX = 0;

        tracker = new VelocityTracker();
        mode = NONE;
        currentPosition = child.localPosition;        
    }
    
    // Update is called once per frame
    void Update () {
        // The fling speed falls linearly from its start value to 0 over 2 seconds, so after 1 s it
        // is half.
        if (velocityX != 0) {
            float timeAfterStart = Time.time - startAnimeTime;
            float progress = timeAfterStart / 2;
            
            if (progress <= 1) {
                velocityX = startVelocityX - (startVelocityX * progress);
                move(getX() + velocityX);
            } else {
                velocityX = 0;
            }                
        }

        // Eases by 50 * deltaTime while dragging and by 5 * deltaTime otherwise, so the child
        // follows a finger closely but settles slowly.
        child.localPosition = Vector3.Lerp(child.localPosition, currentPosition, mode == MOVE ? Time.deltaTime * 50 : Time.deltaTime * 5);

    }

    float getX () {
        return child.transform.localPosition.x;
    }

    void setX (float x) {
        currentPosition.x = x;
    }

    /// <summary>
    /// Clamping applies only outside a drag; with minX and maxX both 0 from Start, such moves land
    /// on x 0.
    /// </summary>
    void move (float newX) {
        if (mode != MOVE) {
            newX = Mathf.Min(Mathf.Max(newX, minX), maxX);
        }

        setX(newX);
    }

    public void onTouchDown (Vector3 position) {
        if (mode == NONE) {
            downPosition = position;
            startPosition = position;
            mode = MOVE;
            velocityX = 0;
            touched = true;
   
            if (tracker != null) {
                tracker.Reset();
            } 
        }
    }

    public void onTouchMove (Vector3 position) {
        if (mode == MOVE) {
            move(currentPosition.x + (position.x - downPosition.x));
            // The tracker receives the per-frame movement divided by deltaTime and by 100.
            tracker.AddEventX((position.x - downPosition.x) / Time.deltaTime / 100);
        }    

        downPosition = position;
    }

    public void onTouchUp (Vector3 position) {
        if (!touched) {
            return;
        }
        
        if (mode == MOVE) {
            startVelocityX = velocityX = tracker.getVelocityX();
            startAnimeTime = Time.time;
            // A zero velocity becomes 1 so that Update still runs the fling branch, and with it
            // the clamp in move.
            if (startVelocityX == 0) {
                startVelocityX = velocityX = 1;
            }
        }
       
        touched = false;
        mode = NONE;
    }

    /// <summary>
    /// Hit test against a fixed 600 by 289 rect whose corner is this transform's local position.
    /// </summary>
    public bool Contains (Vector3 pos) {
        float x = transform.localPosition.x;
        float y = transform.localPosition.y;

        float w = 600f;
        float h = 289f;

        Rect rr = new Rect(x, y, w, h);
        return rr.Contains(new Vector2(pos.x, pos.y));
    }

}
