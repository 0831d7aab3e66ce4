/*
 * Builds the same 25-slot grid from LevelSpriteBox items and scrolls it with the same pointer
 * routing, easing and fling logic as the horizontal level view. Each item is initialised with this
 * widget and its level number. OnLevelClick plays the dialog sound, prepares dialogBag for that
 * level, and shows it. Nothing in this class assigns minX or maxX, so both stay 0: every release
 * target clamps to x = 0, and any offset settles back at the faster speed.
 */
using UnityEngine;
public class WidgetHorizontalScrollViewBox : MonoBehaviour
{
  private const float x0 = 0f;
  private const float y0 = -45f;
  private const float dx = 150f;
  private const float dy = 100f;
  private const int NONE = 0;
  private const int MOVE = 1;
  public DialogBag dialogBag;
  public GameObject levelSpritePrefab;
  private Transform content;
  private float minX;
  private float maxX;
  private Vector3 downPosition;
  private Vector3 startPosition;
  private int mode;
  private bool startMoving;
  private bool touched;
  private float speed;
  private float VELOCITY = 10f;
  private VelocityTracker tracker = new VelocityTracker();
  private Vector3 currentPosition = new Vector3();
  private int finger_id = -1;
  private LevelSpriteBox touchedLevel;
  /// <summary>
  /// Indexed by level number minus one, in the same order CreateLevel is called in Awake.
  /// </summary>
  private LevelSpriteBox[] levels;
  private Vector2 touchPos = new Vector2(0.0f, 0.0f);

  private void Awake()
  {
    this.content = this.transform;
    this.mode = NONE;
    this.tracker.Reset();
    this.currentPosition = this.content.localPosition;
    // The grid spans x from -300 to 300 in steps of 150 and y from -245 to 155 in steps of 100.
    // Level 1 is at the centre (0, -45), levels 2–9 surround it, and levels 10–25 form the outer
    // ring.
    this.levels = new LevelSpriteBox[25];
    this.levels[0] = this.CreateLevel(1, new Vector3(0.0f, -45f, -10f));
    this.levels[1] = this.CreateLevel(2, new Vector3(0.0f, 55f, -10f));
    this.levels[2] = this.CreateLevel(3, new Vector3(150f, -45f, -10f));
    this.levels[3] = this.CreateLevel(4, new Vector3(-150f, -45f, -10f));
    this.levels[4] = this.CreateLevel(5, new Vector3(0.0f, -145f, -10f));
    this.levels[5] = this.CreateLevel(6, new Vector3(-150f, 55f, -10f));
    this.levels[6] = this.CreateLevel(7, new Vector3(-150f, -145f, -10f));
    this.levels[7] = this.CreateLevel(8, new Vector3(150f, 55f, -10f));
    this.levels[8] = this.CreateLevel(9, new Vector3(150f, -145f, -10f));
    this.levels[9] = this.CreateLevel(10, new Vector3(300f, -45f, -10f));
    this.levels[10] = this.CreateLevel(11, new Vector3(-300f, -45f, -10f));
    this.levels[11] = this.CreateLevel(12, new Vector3(0.0f, 155f, -10f));
    this.levels[12] = this.CreateLevel(13, new Vector3(0.0f, -245f, -10f));
    this.levels[13] = this.CreateLevel(14, new Vector3(-150f, 155f, -10f));
    this.levels[14] = this.CreateLevel(15, new Vector3(150f, -245f, -10f));
    this.levels[15] = this.CreateLevel(16, new Vector3(-300f, -145f, -10f));
    this.levels[16] = this.CreateLevel(17, new Vector3(300f, 55f, -10f));
    this.levels[17] = this.CreateLevel(18, new Vector3(300f, -145f, -10f));
    this.levels[18] = this.CreateLevel(19, new Vector3(-300f, 55f, -10f));
    this.levels[19] = this.CreateLevel(20, new Vector3(-150f, -245f, -10f));
    this.levels[20] = this.CreateLevel(21, new Vector3(150f, 155f, -10f));
    this.levels[21] = this.CreateLevel(22, new Vector3(300f, 155f, -10f));
    this.levels[22] = this.CreateLevel(23, new Vector3(-300f, 155f, -10f));
    this.levels[23] = this.CreateLevel(24, new Vector3(300f, -245f, -10f));
    this.levels[24] = this.CreateLevel(25, new Vector3(-300f, -245f, -10f));
  }

  public LevelSpriteBox CreateLevel(int levelNo, Vector3 position)
  {
    // Each item is parented to the content transform so it moves with the scroll; the prefab needs
    // a LevelSpriteBox component.
    GameObject levelObject = (GameObject) UnityEngine.Object.Instantiate(this.levelSpritePrefab);
    levelObject.transform.parent = this.content;
    levelObject.transform.localPosition = position;
    LevelSpriteBox levelBox = levelObject.GetComponent<LevelSpriteBox>();
    levelBox.Init(this, levelNo);
    return levelBox;
  }

  private void Update()
  {
    if (Input.touchCount != 0)
    {
      for (int index = 0; index < Input.touchCount; ++index)
      {
        Touch touch = Input.touches[index];
        // Only one finger drives the widget: the first one seen while none is tracked, until its
        // touch ends or is cancelled.
        if (this.finger_id == -1) this.finger_id = touch.fingerId;
        if (touch.fingerId == this.finger_id)
        {
          if (touch.phase == TouchPhase.Began)
          {
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hitInfo;
            // Accepts the press only when this collider is hit within 1000 units and no other
            // collider is closer along the ray.
            if (this.gameObject.collider.Raycast(ray, out hitInfo, 1000f) && !Physics.Raycast(ray, hitInfo.distance - 0.01f))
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
      // Reached only without touches; a held button keeps calling onTouchMove through the touched
      // flag.
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      RaycastHit hitInfo;
      if (this.gameObject.collider.Raycast(ray, out hitInfo, 1000f) && !Physics.Raycast(ray, hitInfo.distance - 0.01f))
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
      if (this.content.localPosition.x > this.maxX || this.content.localPosition.x < this.minX)
        this.speed = this.VELOCITY;
      else
        this.speed = 1f;
    }
    // Dragging follows the target quickly at deltaTime × 50. When idle, the factor is deltaTime ×
    // 1 inside the range or deltaTime × VELOCITY outside it.
    this.content.localPosition = Vector3.Lerp(this.content.localPosition, this.currentPosition, this.mode == MOVE ? Time.deltaTime * 50f : Time.deltaTime * this.speed);
  }

  private float getX()
  {
    return this.content.localPosition.x;
  }

  private void setX(float x)
  {
    this.currentPosition.x = x;
  }

  private void move(float newX)
  {
    // The target is unclamped during a drag and clamped to [minX, maxX] otherwise.
    if (this.mode != MOVE)
      newX = Mathf.Min(Mathf.Max(newX, this.minX), this.maxX);
    this.setX(newX);
  }

  private void onTouchDown(Vector3 position)
  {
    this.touchedLevel = null;
    if (this.mode == NONE)
    {
      this.touched = true;
      this.mode = MOVE;
      this.downPosition = position;
      // The drag starts from the content's current position, so a press during easing does not
      // make it jump.
      this.currentPosition = this.content.localPosition;
      if (this.tracker != null)
        this.tracker.Reset();
    }
    
    // Items are tested with the point offset by (-512, -300); only the first match is pressed and
    // remembered.
    touchPos.x = position.x-512;
    touchPos.y = position.y-300;
    
    foreach (LevelSpriteBox level in this.levels)
    {
      if (level.Contains(touchPos))
      {
        level.OnTouchDown();
        this.touchedLevel = level;
        break;
      }
    }
  }

  private void onTouchMove(Vector3 position)
  {
    if (!this.touched || this.mode != MOVE)
      return;
    // Each move adds the pointer's x change since the previous event; downPosition is then
    // advanced so that change is not counted twice.
    this.move(this.currentPosition.x + (position.x - this.downPosition.x));
    // Example: a 15-unit move in a 0.02 s frame records 15 / 2 = 7.5.
    this.tracker.AddEventX((float) (((double) position.x - (double) this.downPosition.x) / ((double) Time.deltaTime * 100.0)));
    this.downPosition = position;
  }

  private void onTouchUp(Vector3 position)
  {
    if (!this.touched)
      return;
    if (this.mode == MOVE)
    {
      // Leaving MOVE first makes move clamp the projection x + velocity × 100, which with this
      // class's zero range always gives 0.
      this.mode = NONE;
      this.move(this.getX() + this.tracker.getVelocityX() * 100f);
    }
    this.touched = false;
    touchPos.x = position.x-512;
    touchPos.y = position.y-300;
    if (this.touchedLevel == null)
      return;
    this.touchedLevel.OnTouchUp();
    // A click needs the release point to still be inside the item that was pressed; OnTouchUp is
    // sent either way.
    if (this.touchedLevel.Contains(touchPos))
      this.touchedLevel.OnClick();
    this.touchedLevel = null;
  }

  public void OnLevelClick(int levelNo)
  {
    SoundManager.OpenDialog();
    // Prepare runs before Show, so the dialog is set up for levelNo before it appears.
    this.dialogBag.Prepare(levelNo);
    this.dialogBag.Show();
  }
}
