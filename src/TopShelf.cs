/*
 * A pull-down shelf whose local y snaps between CLOSED_Y 1099 and OPENED_Y 931. Update reads
 * touches, or the mouse when there are none, and starts a gesture only when the press hits the
 * shelf's collider with nothing in front. Dragging shifts the target y by the pointer's
 * world-space movement, clamped to the two ends. On release, a short move toggles the shelf and a
 * longer one snaps it to the nearer end. Every frame the transform eases toward the target; Start
 * begins closed.
 */
using UnityEngine;

public class TopShelf : MonoBehaviour
{
    public const float CLOSED_Y = 1099;
    public const float OPENED_Y = 931;
    public const float CENTER = 1015; // (OPENED + CLOSED) / 2

    bool is_opened = false;
    bool touched = false;
    /// <summary>
    /// -1 means no finger is being tracked.
    /// </summary>
    int finger_id = -1;

    Vector3 startPosition;
    Vector3 downPosition;

    /// <summary>
    /// The target the transform eases toward, not its actual position.
    /// </summary>
    Vector3 currentPosition = new Vector3();

    // Use this for initialization
    void Start()
    {
        currentPosition = transform.localPosition;
        Close();
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int p = 0; p < Input.touchCount; p++)
            {
                var touch = Input.touches[p];
                    Ray ray1 = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit1;
                // The second raycast stops just short of the shelf hit, so it detects only
                // colliders in front; the 0.01 margin keeps the shelf itself from counting.
                if (gameObject.collider.Raycast(ray1, out hit1, 100.0f)
                    && !Physics.Raycast(ray1, hit1.distance - 0.01f))
                {
                    finger_id = touch.fingerId;
                }

                // Once a finger is tracked, its moves and release are handled even when it leaves
                // the shelf.
                if (touch.fingerId == finger_id)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        onTouchDown(Camera.main.ScreenToWorldPoint(touch.position));
                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                        onTouchMove(Camera.main.ScreenToWorldPoint(touch.position));
                    }
                    else if (touch.phase == TouchPhase.Ended
                        || touch.phase == TouchPhase.Canceled)
                    {
                        onTouchUp(Camera.main.ScreenToWorldPoint(touch.position));
                        finger_id = -1;
                    }
                }
            }
        }
        else
        {
            // Mouse input is read only on frames with no touches.
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit2;
                if (gameObject.collider.Raycast(ray2, out hit2, 100.0f)
                    && !Physics.Raycast(ray2, hit2.distance - 0.01f))
                {
                    onTouchDown(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
            }
            else
            {
                // A mouse release anywhere reaches onTouchUp, which ignores it unless a press on
                // the shelf started the gesture.
                if (Input.GetMouseButtonUp(0))
                {
                    onTouchUp(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                }
                else
                {
                    if (touched)
                    {
                        onTouchMove(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                    }
                }
            }
        }

        // The factor deltaTime*10 closes about 17% of the gap per frame at 60 fps.
        transform.localPosition = Vector3.Lerp(transform.localPosition, currentPosition, Time.deltaTime * 10);

    }

    public void Close()
    {
        currentPosition.y = CLOSED_Y;
        is_opened = false;
    }

    public void Open()
    {
        currentPosition.y = OPENED_Y;
        is_opened = true;
    }

    public bool IsOpened()
    {
        return is_opened;
    }

    private void onTouchDown(Vector3 position)
    {
        startPosition = position;
        downPosition = position;
        touched = true;
    }

    private void onTouchMove(Vector3 position)
    {
        // downPosition is updated after each move, so every call adds only the latest movement.
        // Example: a 30-unit downward move from 1099 gives 1069, while any upward move from 1099
        // stays clamped at 1099.
        currentPosition.y = Mathf.Max(OPENED_Y, Mathf.Min(currentPosition.y + (position.y - downPosition.y), CLOSED_Y));
        downPosition = position;
    }

    private void onTouchUp(Vector3 position)
    {
        if (!touched) { return; }

        // A release within 50 world units of the press counts as a tap and toggles the shelf.
        if (Vector3.Distance(position, startPosition) < 50)
        {
            if (IsOpened())
            {
                Close();
            }
            else
            {
                Open();
            }
        }
        else
        {
            if (IsOpened())
            {
                // After a drag the shelf goes to the side its target is nearer to.
                if (currentPosition.y > CENTER)
                {
                    Close();
                }
                else
                {
                    Open();
                }
            }
            else
            {
                if (currentPosition.y < CENTER)
                {
                    Open();
                }
                else
                {
                    Close();
                }
            }
        }
        touched = false;
    }
}
