/*
 * Runs a draggable magnet that turns to point at a hidden object chosen by the controller. The
 * last instance to wake is kept in a static field, so HiddenObject.Kill can clear its target
 * through Reset. Update then asks the controller for a new target, or hides the magnet when none
 * is returned.
 */
using UnityEngine;


public class MagnetoSprite : MonoBehaviour {
    Vector3 movePosition = new Vector3(0, 0, -55);

    ControllerGame controller;
    public Transform center;
    public Transform magnetoCenter;
    public Transform target;

    Vector3 downPosition;
    Vector3 startPosition;

    bool touched;

    private static MagnetoSprite instance;

    void Awake() {
        instance = this;
    }

    public static void Reset(Transform target) {
        if (instance != null && instance.target == target) {
            instance.target = null;
        }
    }

    public void Init (ControllerGame controller) {
        this.controller = controller;

        // Starts at (512, -300) with z -55, then takes its first target from the controller.
        transform.localPosition = new Vector3(512, -300, -55);
        HiddenObject hiddenObject = controller.OnClickHint1();

        if (hiddenObject != null) {
            target = hiddenObject.gameObject.transform;
        }
    }

    Vector2 tempVector = new Vector2(0, 0);

    /// <summary>
    /// Shifts a touch point down by 600 into the space used for the hit test; the same vector is
    /// reused on each call.
    /// </summary>
    Vector2 ToPosition(Vector3 pos) {
        tempVector.x = pos.x;
        tempVector.y = pos.y - 600;
        
        return tempVector;
    }

    public bool Contains (Vector2 point) {
        // Moving magnetoCenter under the magnet's parent gives a local position comparable with
        // the touch point; Unity keeps world position on reparenting, so putting it back leaves it
        // unmoved.
        magnetoCenter.parent = transform.parent;

        float d = Vector2.Distance(ToPosition(point), magnetoCenter.localPosition);
        magnetoCenter.parent = transform;
        
        // A hit is any point within 75 units.
        return (d < 75);
    }

    public void TouchDown(Vector3 position) {
        touched = true;
        downPosition = position;
        startPosition = position;
    }

    public void TouchMove(Vector3 position) {
        if (touched) {
            movePosition.x = transform.localPosition.x + (position.x - downPosition.x);
            movePosition.y = transform.localPosition.y + (position.y - downPosition.y);
            
            downPosition = position;

            // Keeps the magnet within x 50 to 974 and y -450 to -50.
            movePosition.x = Mathf.Min(Mathf.Max(movePosition.x, 50f), 974f);
            movePosition.y = Mathf.Min(Mathf.Max(movePosition.y, -450f), -50f);

            transform.localPosition = movePosition;
        }

    }
    public void TouchUp(Vector3 position) {
        touched = false;
    }

    void Update () {
        if (target != null) {
            // Faces from the target toward center; zeroing the x and y parts keeps the turn in the
            // screen plane, and the slerp at 5 * deltaTime eases it in.
            Quaternion lookRotation = Quaternion.LookRotation(center.position - target.position, Vector3.forward);
            lookRotation.x = 0;
            lookRotation.y = 0;

            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 5);
        } else {
            if (controller != null) {
                HiddenObject hiddenObject = controller.OnClickHint1();

                if (hiddenObject != null) {
                    target = hiddenObject.gameObject.transform;
                } else {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
