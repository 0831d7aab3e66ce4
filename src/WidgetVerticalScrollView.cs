/*
 * Scrolls an assigned content transform vertically by touch or mouse drag, between minY and maxY
 * from the inspector or Init. Pointer events only move the target y in currentPosition, and Update
 * eases content toward it. While dragging, the target follows the pointer unclamped. On release,
 * it is flung by the tracked velocity and clamped to the range. ScrollToMax and ScrollToMin jump
 * straight to an end without easing.
 */
using UnityEngine;

public class WidgetVerticalScrollView : MonoBehaviour
{
  private const int NONE = 0;
  private const int MOVE = 1;
  public GameObject target;
  public Transform content;
  public float minY;
  public float maxY;
  private Vector3 downPosition;
  private Vector3 startPosition;
  private int mode;
  private bool startMoving;
  private bool touched;
  private float speed;
  public float VELOCITY = 10f;
  private VelocityTracker tracker = new VelocityTracker();
  private Vector3 currentPosition = new Vector3();
  private int finger_id = -1;

  private void Awake()
  {
    this.mode = NONE;
    this.tracker.Reset();
    // The initial target is read from this component's own transform, while Update moves content
    // toward it.
    this.currentPosition = this.transform.localPosition;
  }

  private void Start()
  {
  }

  public void Init(float min, float max)
  {
    this.minY = min;
    this.maxY = max;
    this.Reset();
  }

  public void ScrollToMax()
  {
    this.currentPosition.y = this.maxY;
    // Setting both the target and the content jumps there at once, and Update does not ease it
    // away.
    this.content.localPosition = this.currentPosition;
  }

  public void ScrollToMin()
  {
    this.currentPosition.y = this.minY;
    this.content.localPosition = this.currentPosition;
  }

  private void Update()
  {
    if (Input.touchCount != 0)
    {
      for (int index = 0; index < Input.touchCount; ++index)
      {
        Touch touch = Input.touches[index];
        if (this.finger_id == -1)
          this.finger_id = touch.fingerId;
        if (touch.fingerId == this.finger_id)
        {
          if (touch.phase == TouchPhase.Began)
          {
            Vector3 pressPosition = Camera.main.ScreenToWorldPoint(touch.position);
            // Presses above y = 924 are ignored when x is below 100 or above 500. The return
            // leaves Update for that frame, so later touches and the easing step are also skipped.
            if(pressPosition.y > 924)
              if(pressPosition.x <100 || pressPosition.x > 500)
                return;
            this.onTouchDown(Camera.main.ScreenToWorldPoint(touch.position));
          }
          else if (touch.phase == TouchPhase.Moved)
            this.onTouchMove(Camera.main.ScreenToWorldPoint(touch.position));
          else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
          {
            this.onTouchUp(Camera.main.ScreenToWorldPoint(touch.position));
            this.finger_id = -1;
            this.mode = NONE;
          }
        }
      }
    }
    else if (Input.GetMouseButtonDown(0))
    {
        Vector3 pressPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Same top-edge exclusion as the touch path, and it also ends this frame's Update early.
        if(pressPosition.y > 924)
            if(pressPosition.x <100 || pressPosition.x > 500)
            return;
      this.onTouchDown(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    }
    else if (Input.GetMouseButtonUp(0))
    {
      this.onTouchUp(Camera.main.ScreenToWorldPoint(Input.mousePosition));
      this.mode = NONE;
    }
    else if (this.touched)
      this.onTouchMove(Camera.main.ScreenToWorldPoint(Input.mousePosition));
    if (this.mode == NONE)
    {
      // An out-of-range idle position uses a fixed factor of 10, so it snaps back faster than the
      // 1 used inside the range.
      if (this.content.localPosition.y > this.maxY || this.content.localPosition.y < this.minY)
        this.speed = 10f;
      else
        this.speed = 1f;
    }
    // Dragging eases at deltaTime × 50, about 0.83 per frame at 60 fps; otherwise the factor is
    // deltaTime × speed.
    this.content.localPosition = Vector3.Lerp(this.content.localPosition, this.currentPosition, this.mode == MOVE ? Time.deltaTime * 50f : Time.deltaTime * this.speed);
  }

  private float getY()
  {
    return this.content.localPosition.y;
  }

  private void setY(float y)
  {
    this.currentPosition.y = y;
  }

  private void move(float newY)
  {
    // Clamping applies only when not dragging, so a drag may overshoot and the release brings the
    // target back into range.
    if (this.mode != MOVE)
      newY = Mathf.Min(Mathf.Max(newY, this.minY), this.maxY);
    this.setY(newY);
  }

  private void onTouchDown(Vector3 position)
  {
    // A second press while a drag is active is ignored, so the current drag keeps its start point.
    if (this.mode != NONE)
      return;
    this.touched = true;
    this.mode = MOVE;
    this.downPosition = position;
    this.currentPosition = this.content.localPosition;
    if (this.tracker != null)
      this.tracker.Reset();
  }

  private void onTouchMove(Vector3 position)
  {
    if (!this.touched || this.mode != MOVE)
      return;
    // Adds the y change since the last event; e.g. target 40 with the pointer moving from 200 to
    // 180 gives 20.
    this.move(this.currentPosition.y + (position.y - this.downPosition.y));
    this.tracker.AddEventY((float) (((double) position.y - (double) this.downPosition.y) / ((double) Time.deltaTime * 100.0)));
    this.downPosition = position;
  }

  private void onTouchUp(Vector3 position)
  {
    if (!this.touched)
      return;
    if (this.mode == MOVE)
    {
      this.mode = NONE;
      // With range [0, 500] and y = 450, a velocity of 1 aims at 550, which clamps to 500.
      this.move(this.getY() + this.tracker.getVelocityY() * 100f);
    }
    this.touched = false;
  }

  public void Reset()
  {
    // Zeroes x and y but keeps z, and syncs the target so the content stays put.
    this.content.localPosition = new Vector3(0.0f, 0.0f, this.content.localPosition.z);
    this.currentPosition = this.content.localPosition;
  }
}
