/*
 * Turns the object by a quarter turn now and then. Start schedules Rotate after a random delay
 * from RND.Range(FROM, TO). Rotate adds a TweenRotation that turns the z angle by +90 or -90 over
 * DURATION and names OnRotateFinished as its callback. That callback removes the tween and
 * schedules the next turn.
 */
using UnityEngine;

public class SixternSprite : MonoBehaviour {

    const int FROM = 5;
    const int TO = 25;
    const int DURATION = 1;

	// Use this for initialization
	void Start () {
        Invoke("Rotate", RND.Range(FROM, TO));
	}
	
    public void Rotate()
    {
        TweenRotation r = gameObject.AddComponent<TweenRotation>();
        // The turn starts from the current angles, so successive quarter turns add up.
        Vector3 toR = transform.eulerAngles;
        toR.z += RND.TrueFalse() ? 90 : -90;
        r.from = transform.eulerAngles;
        r.to = toR;
        r.duration = DURATION;
        r.Play(true);

        r.callWhenFinished = "OnRotateFinished";
        r.eventReceiver = gameObject;
    }

    public void OnRotateFinished()
    {
        // Removing the finished tween leaves no more than one TweenRotation, since Rotate adds a
        // new one each time.
        Destroy(gameObject.GetComponent<TweenRotation>());
        Invoke("Rotate", RND.Range(FROM, TO));
    }
}
