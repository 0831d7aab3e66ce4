/*
 * Drives one findable object on the game screen: it shows its label and number, plays hint
 * effects, and once found plays a scale pulse, flies off along a curve and is destroyed. Kill
 * starts the exit, and its scale tween calls OnScaleFinished. That method builds four Bezier
 * control points and sets step to 1, after which Update moves the object each frame until Destroy
 * removes it. Hint3 reaches the same flight through a delayed Invoke. DebugOn toggles a ring drawn
 * with the LineRenderer, and a repeating UpdateHint turns it.
 */
using UnityEngine;

public class HiddenObject : MonoBehaviour {
    public tk2dSprite sprite;
    public tk2dTextMesh text;
    public tk2dTextMesh number;
    public bool isQuestObject;
    /// <summary>
    /// Scratch vector shared by two users: the debug ring keeps its z of -15, while the flight in
    /// Update overwrites all three parts with curve points.
    /// </summary>
    private Vector3 position = new Vector3(0, 0, -15);
    public HiddenObjectData data;
    public ControllerGame controller;
    private bool isDebugOn = false;

    /// <summary>
    /// Control points of the exit curve, set in OnScaleFinished: p0 is the start, p3 the end, and
    /// p1 and p2 shape the arc.
    /// </summary>
    private Vector3 p0, p1, p2, p3;
    /// <summary>
    /// Seconds elapsed along the exit flight; it starts at 0 and Update adds to it only while step
    /// is 1.
    /// </summary>
    public float term;

    private float r = 0;
    private float angle = 0;
    private LineRenderer line;
    private string selfText;

    private TweenPosition positionOut;

    /// <summary>
    /// Flight state: 0 before the flight, 1 while flying, and 2 once progress passes 1, after which
    /// Update stops moving the object.
    /// </summary>
    private int step = 0;
    private float flightDuration = 0;

    public void ShowNumbers(string name) {
        if (number != null) {
            number.gameObject.SetActive(true);
            number.text = name;
            number.Commit();
        }
    }

    public void OnClick() {
        if (Constants.DEBUG_SELECT) {
            controller.OnClickObject(this);
        }
    }

    /// <summary>
    /// Half the larger side of data.rect, so an 80 by 120 rect gives 60; LightsSprite uses it as
    /// its orbit radius around this object.
    /// </summary>
    public float GetRadius() {
        return Mathf.Max(data.rect.width, data.rect.height) / 2;
    }

    /// <summary>
    /// Keeps the given text in selfText so the delayed shuffle works from it and not from text
    /// already altered.
    /// </summary>
    public void SetText(string str, bool shuffle) {
        selfText = str;
        text.text = str;
        text.Commit();

        if (shuffle) {
            Invoke("ShuffleText1", 1f);
        }
    }

    /// <summary>
    /// First half of the flip: rotates 90 degrees around x in 0.5 s so the text is edge-on, then
    /// calls ShuffleText2 so the text changes while unseen.
    /// </summary>
    void ShuffleText1() {
        TweenRotation rot = gameObject.AddComponent<TweenRotation>();
        rot.from = new Vector3(0, 0, 0);
        rot.to = new Vector3(90, 0, 0);
        rot.duration = 0.5f;
        rot.eventReceiver = gameObject;
        rot.callWhenFinished = "ShuffleText2";
        rot.Play(true);
    }

    void ShuffleText2() {
        text.text = Shuffle(selfText);
        text.Commit();

        // Reuses the tween added in ShuffleText1; clearing the receiver and callback keeps the
        // flip back from calling this method again.
        TweenRotation rot = gameObject.GetComponent<TweenRotation>();
        rot.Reset();
        rot.from = new Vector3(90, 0, 0);
        rot.to = new Vector3(0, 0, 0);
        rot.duration = 0.5f;        
        rot.eventReceiver = null;
        rot.callWhenFinished = null;
        rot.Play(true);
    }

    /// <summary>
    /// Reverses the letters of each space-separated word and puts a space after every word, so "ab
    /// cd" becomes "ba dc ".
    /// </summary>
    public string Shuffle(string text)
    {
        string[] words = text.Split(' ');
        string new_words = string.Empty;

        for (int j = 0; j < words.Length; j++)
        {
            string jumble = words[j];
            string new_word = string.Empty;

            // loop until the END for EACH word
            for (int k = 0; k < jumble.Length; k++)
            {
                new_word = jumble.Substring(k, 1) + new_word;
            }
            new_words = new_words + new_word + " ";
        }

        return new_words;
    }
   

    public void Hint1()
    {
        SoundManager.PlayFairyFinish();

        Vector3 localPosition = transform.localPosition;
        localPosition.z = localPosition.z - 5;
        transform.localPosition = localPosition;

        // Keeps a mirrored object mirrored: with localScale.x of -1 the pulse runs from (-1.5,
        // 1.5, 1.5) to (-1, 1, 1).
        float sign = Mathf.Sign(transform.localScale.x);
       
        TweenScale scale = gameObject.AddComponent<TweenScale>();
        scale.from = new Vector3(1.5f * sign, 1.5f, 1.5f);
        scale.to = new Vector3(1 * sign, 1, 1);
        scale.duration = 1.5f;
        scale.Play(true);
    
        // Tints the object purple, then fades it back to white over 3 seconds.
        TweenColor light = TweenColor.Create(gameObject);
        light.fromColor = new Color(0.6666667f, 0.0f, 0.68f, 1);
        light.toColor = new Color(1, 1, 1, 1);
        light.duration = 3;
        light.Play();  
    }

    public void Hint3(GameObject explosionPrefab)
    {
        // Puts the object at z -25, flashes it red, attaches the explosion as a child at local z
        // -50, and after 0.5 s starts the same exit flight Kill would.
        Vector3 localPosition = transform.localPosition;
        localPosition.z = -25;
        transform.localPosition = localPosition;

        float sign = Mathf.Sign(transform.localScale.x);

        TweenScale scale = gameObject.AddComponent<TweenScale>();
        scale.from = new Vector3(1.5f * sign, 1.5f, 1.5f);
        scale.to = new Vector3(1 * sign, 1, 1);
        scale.duration = 1.5f;
        scale.Play(true);

        TweenColor light = TweenColor.Create(gameObject);
        light.fromColor = new Color(1, 0, 0, 1);
        light.toColor = new Color(1, 1, 1, 1);
        light.duration = 1f;
        light.Play();

        GameObject explosion = (GameObject)Instantiate(explosionPrefab);
        explosion.transform.parent = transform;
        explosion.transform.localPosition = new Vector3(0, 0, -50f);

        Invoke("OnScaleFinished", 0.5f);
    }

    /// <summary>
    /// Each call flips the debug state, so a second call hides the ring again; the radius is
    /// recomputed from data.rect on every call.
    /// </summary>
    public void DebugOn(ControllerGame cc, HiddenObject ho)
    {
        isDebugOn = !isDebugOn;
        if (line == null)
        {
            line = gameObject.GetComponent<LineRenderer>();
        }
        line.enabled = isDebugOn;

        r = Mathf.Max(data.rect.width, data.rect.height) / 2;

        if (isDebugOn)
        {
            InvokeRepeating("UpdateHint", 0f, 0.05f);
        }
        else
        {
            CancelInvoke("UpdateHint");
        }
    }

    /// <summary>
    /// Every 0.05 s the ring turns 10 degrees; its ten vertices sit 20 degrees apart at radius r,
    /// so they span a half circle from angle to angle + 180.
    /// </summary>
    void UpdateHint()
    {
        angle = angle - 10f;

        if (isDebugOn && line != null)
        {
            for (int i = 0; i < 10; i++)
            {
                position.x = r * Mathf.Cos(Mathf.Deg2Rad * (angle + (i * 20)));
                position.y = r * Mathf.Sin(Mathf.Deg2Rad * (angle + (i * 20)));

                line.SetPosition(i, position);
            }
        }
    }
    
    /// <summary>
    /// MagnetoSprite.Reset goes first so a magnet aimed at this object stops following it. In
    /// DEBUG_SELECT mode the pulse plays with no finish callback, so the object stays; otherwise
    /// OnScaleFinished starts the flight and the destruction.
    /// </summary>
    public void Kill () {
        MagnetoSprite.Reset(gameObject.transform);

        if (Constants.DEBUG_SELECT) {
            if (isDebugOn) {
                isDebugOn = false;
                if (line == null) {
                    line = gameObject.GetComponent<LineRenderer>();
                }
                line.enabled = isDebugOn;

                r = Mathf.Max(data.rect.width, data.rect.height) / 2;
                CancelInvoke("UpdateHint");
            }
        }

        if (!Constants.DEBUG_SELECT) {
            Vector3 localPosition = transform.localPosition;
            localPosition.z -= 10;
            transform.localPosition = localPosition;
        }

        TweenScale scale = gameObject.AddComponent<TweenScale>();

        float sign = Mathf.Sign(transform.localScale.x);

        scale.from = transform.localScale;

        scale.from = new Vector3(1.5f * sign, 1.5f, 1.5f);
        scale.to = new Vector3(1 * sign, 1, 1);
        scale.duration = 0.25f;
        
        if (!Constants.DEBUG_SELECT) {
            scale.eventReceiver = gameObject;
            scale.callWhenFinished = "OnScaleFinished";
        }

        scale.Play(true);
    }

    public void OnScaleFinished () {
        Vector3 p = gameObject.transform.localPosition;
        
        // Between x 100 and 1948 the end point is pushed 400 to 800 toward the other side of x
        // 1024, so a start at 1500 lands between 700 and 1100; nearer the edges x is kept.
        if (p.x > 100 && p.x < 1948) {
            p.x = (p.x > 1024) ? p.x - RND.Range(400, 800) : p.x + RND.Range(400, 800);
        }

        // The end sits 1500 below the start so the object falls out of view.
        p.y -= 1500f;

        p0 = transform.localPosition;
        p3 = p;

        var mx = (p0.x + p3.x) / 2f;
        var my = (p0.y + p3.y) / 2f;

        float offsetX = 0f; 

        if (p.x > 100 && p.x < 1948) {
            // p1 sits 300 above the start, so the object rises before it falls. The offsetX
            // shifts p1 100 units in the direction of travel.
            offsetX = (p0.x < p3.x) ? 100 : -100;
        }
       
        p1 = new Vector3(mx + offsetX, p0.y + 300f, p0.z);
        // With p2 at the midpoint of start and end, the second half of the path runs close to a
        // straight line toward p3.
        p2 = new Vector3(mx, my, p3.z);

        flightDuration = 1.25f;
        step = 1;

        // Destruction is timed to the flight length, so the object is removed about when progress
        // reaches 1.
        Destroy(gameObject, flightDuration);
    }

    void Update () 
    { 
        if (step == 1) {
            term += Time.deltaTime;
            // progress runs from 0 to 1 over flightDuration; with 1.25 s, after 0.5 s it is 0.4.
            float progress = term / flightDuration;

            if (progress > 1) {
                step = 2;
            }
            else {
                position = CalculateBezierPoint(progress, p0, p1, p2, p3);
                
                transform.localPosition = position;
            }
        }
    }
    
    /// <summary>
    /// Cubic Bezier: t 0 gives p0, t 1 gives p3, and t 0.5 weights the four points 1/8, 3/8, 3/8
    /// and 1/8.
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
}
