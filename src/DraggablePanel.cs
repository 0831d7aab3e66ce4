/*
 * Pans and zooms its own transform from touch or mouse input, with pinch zoom, held zoom buttons
 * and a fling that slows after a drag. Input writes target position and scale, which Update eases
 * the transform toward; move clamps the position to the scaled content size. Taps are converted to
 * unscaled content coordinates and sent to targetObject. While the magneto is active, touches on
 * it go to the magneto instead, and an optional lights transform follows drags.
 */
using UnityEngine;

public class DraggablePanel : MonoBehaviour
{
	/// <summary>
	/// onTouchDown enters MOVE or MAGNETO, a second finger turns MOVE into ZOOM, and lifting a
	/// finger returns to NONE.
	/// </summary>
	private const int NONE = 0;
	private const int MOVE = 1;
	private const int ZOOM = 2;
	private const int MAGNETO = 3;
	
	/// <summary>
	/// Targets that Update eases the transform toward; input writes these rather than the
	/// transform.
	/// </summary>
	private Vector3 currentPosition = new Vector3();
	private Vector3 currentScale = new Vector3();
    private VelocityTracker tracker = new VelocityTracker();
    
	public Vector2 size;
	public float zoom_min = 1f;
	public float zoom_max = 1f;
	public float zoom_on_start = 1f;

	public GameObject targetObject;
	public string messageName;

	public MagnetoSprite magneto;
	private Transform lights;

	private bool touched;
	private float lastScale;
	private float lastDistance;
	
	private float velocityX;
	private float velocityY;
	
	private float startVelocityX;
	private float startVelocityY;
	
	private float startAnimeTime;
	
	private int finger1_id = -1;
	private int finger2_id = -1;
	
	private Vector3 finger1Position;
	private Vector3 finger2Position;
	
	private Vector3 downPosition;
	private Vector3 startPosition;
	
	private int mode;
	private int zoomDir = 0;
	
	private bool lightOn = false;
	private Vector3 lightsPosition;

	void Start()
	{
		transform.localScale = new Vector3(zoom_on_start, zoom_on_start, 1f);

		currentPosition = transform.localPosition;
		currentScale = transform.localScale;
	}
	
	/// <summary>
	/// Attaching lights also caps zoom at 1.
	/// </summary>
	public void SetLights(Transform l)
	{
		lights = l;
		lightsPosition = lights.localPosition;

		zoom_max = 1f;
	}

	/// <summary>
	/// Converts from the shifted touch frame back to the lights' local frame by removing the 512
	/// and 300 offset.
	/// </summary>
	public void LightsTo(Vector3 pos)
	{
		lightsPosition.x = pos.x - 512f;
		lightsPosition.y = pos.y - 300f;
	}
    

	void Update()
	{
		// Touches take priority, and the mouse branches below run only in frames with no touch.
		// The first finger seen drives panning and the second drives pinch zoom.
		if (Input.touchCount != 0)
		for(int i = 0; i < Input.touchCount; i++ )
		{
			Touch t = Input.touches[i];
			
			if (finger1_id == -1) finger1_id = t.fingerId;
			if (t.fingerId == finger1_id)
			{
				if (t.phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(t.position);
					RaycastHit hit;
					// A press counts only when it hits this collider and no other collider lies in
					// front of it along the ray.
					if (collider.Raycast( ray, out hit, 1000 ))
					{
						if (!Physics.Raycast(ray, hit.distance - 0.01f))
						{
							onTouchDown(Camera.main.ScreenToWorldPoint( t.position ));
						}
					}
				}
				else if (t.phase == TouchPhase.Moved)
				{
					onTouchMove(Camera.main.ScreenToWorldPoint( t.position ));
				}
				else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					onTouchUp(Camera.main.ScreenToWorldPoint( t.position ));
					finger1_id = -1;
				}
			}
			else if (finger2_id == -1) finger2_id = t.fingerId;
			
			if (t.fingerId == finger2_id)
			{
				if (t.phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(t.position);
					RaycastHit hit;
					if (collider.Raycast( ray, out hit, 1000 ))
					{
						if (!Physics.Raycast(ray, hit.distance - 0.01f))
						{
							onTouchPointerDown(Camera.main.ScreenToWorldPoint( t.position ));
						}
					}
				}
				else if (t.phase == TouchPhase.Moved)
				{
					onTouchPointerMove(Camera.main.ScreenToWorldPoint( t.position ));
				}
				else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					onTouchPointerUp(Camera.main.ScreenToWorldPoint( t.position ));
					finger2_id = -1;
				}
			}
			
		} else if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (collider.Raycast( ray, out hit, 1000 ))
			{
				if (!Physics.Raycast(ray, hit.distance - 0.01f))
				{
					onTouchDown(Camera.main.ScreenToWorldPoint( Input.mousePosition ));
				}
			}
		} else if (Input.GetMouseButtonUp(0))
		{
			onTouchUp(Camera.main.ScreenToWorldPoint( Input.mousePosition ));
		} else if (touched)
		{
			// While the mouse stays pressed, its position each frame is treated as a drag.
			onTouchMove(Camera.main.ScreenToWorldPoint( Input.mousePosition ));
		}

		if (velocityX != 0f || velocityY != 0f)
		{
			float diff = Time.time - startAnimeTime;
			
			// The fling slows linearly to zero over one second; at diff = 0.5 it moves at half its
			// starting speed each frame.
			if (diff <= 1f)
			{
				velocityX = startVelocityX - (startVelocityX*diff);
				velocityY = startVelocityY - (startVelocityY*diff);
				move( getX() + velocityX, getY() + velocityY, getScaleX());
			}
			else
			{
				velocityX = 0;
				velocityY = 0;
			}
		}

		// While a zoom button is held the scale steps by one per second within the zoom range.
		if (zoomDir != 0)
		{
			move(getX(), getY(), Mathf.Min(Mathf.Max(currentScale.x + zoomDir * Time.deltaTime, zoom_min), zoom_max));
		}

		// Eases toward the targets; position uses factor 40 and scale 20 times frame time, so
		// position catches up faster.
		transform.localPosition = Vector3.Lerp(transform.localPosition, currentPosition, Time.deltaTime * 40f);
		transform.localScale = Vector3.Lerp(transform.localScale, currentScale, Time.deltaTime * 20f);

		if (lights != null)
		{
			if (lightOn)
			{
				// Lights follow quickly while dragged and otherwise drift slowly toward the target
				// set by LightsTo.
				lights.localPosition = Vector3.Lerp(lights.localPosition, lightsPosition, Time.deltaTime * 40f);
			}
			else
			{
				lights.localPosition = Vector3.Lerp(lights.localPosition, lightsPosition, Time.deltaTime * 2f);
			}
		}
	}
	
	private float getX()
	{
		return transform.localPosition.x;
	}
	
	private float getY()
	{
		return transform.localPosition.y;
	}
	
	private void setXY(float x, float y)
	{
		currentPosition.x = x;
		currentPosition.y = y;
	}
	
	private float getScaleX()
	{
		return transform.localScale.x;
	}

	public void setScale(float scale)
	{
		currentScale.x = scale;
		currentScale.y = scale;
	}
	
	private void move(float newX, float newY, float scale)
	{
		// The allowed offset grows with zoom: size.x 1024 at scale 2 gives sx 1024, so x is
		// clamped to -512..512, and at scale 1 the panel is held at 0.
		float sx = (size.x * scale) - size.x;
		float sy = (size.y * scale) - size.y;
		
		newX = Mathf.Min(Mathf.Max(newX, -sx / 2f), sx / 2f);
		newY = Mathf.Min(Mathf.Max(newY, -sy / 2f), sy / 2f);
		
		if (getScaleX() != scale)
		{
			setScale(scale);
		}

		setXY(newX, newY);
	}
	
	private void onTouchDown(Vector3 position)
	{
		// Shifts the world point by 512 and 300; every handler applies the same shift so that
		// positions and deltas share one frame.
		position.x += 512f;
		position.y += 300f;

		lightOn = false;

		if (mode == NONE)
		{
			downPosition = position;
			startPosition = position;
			
			velocityX = 0;
			velocityY = 0;
			
			mode = MOVE;
			touched = true;
			
			if (tracker != null)
			{
				tracker.Reset();
			}

			if (magneto.active)
			{
				Vector3 pos = Utils.Copy(position);
				
				float scale = getScaleX();
				
				float sx = (size.x * scale) - size.x;
				float sy = (size.y * scale) - size.y;
				
				// Maps the touch into unscaled content coordinates; e.g. scale 2, sx 1024, x 0 and
				// pos.x 512 give (512 + 512 - 0) / 2 = 512.
				pos.x = (pos.x + (sx / 2f) - getX()) / scale;
				pos.y = (pos.y + (sy / 2f) - getY()) / scale;

				if (magneto.Contains(pos))
				{
					magneto.TouchDown(pos);
					mode = MAGNETO;
				}
			}

			// Lights follow the drag only when the touch did not grab the magneto.
			if (lights != null && mode != MAGNETO)
			{
				lightOn = true;
			}
		}
	}
	
	private void onTouchPointerDown(Vector3 position)
	{
		position.x += 512f;
		position.y += 300f;
		
		if (mode == MOVE)
		{
			mode = ZOOM;
			
			lastScale = getScaleX();
			// The pinch baseline is the distance from the first finger's last position to the
			// second finger, together with the scale at that moment.
			lastDistance = Vector3.Distance(downPosition, position);
		}
	}
	
	private void onTouchMove(Vector3 position)
	{
		position.x += 512f;
		position.y += 300f;

		if (mode == MOVE)
		{
			// Adds this frame's delta to the target position, so panning builds on the target and
			// ignores the easing lag.
			move( currentPosition.x + (position.x - downPosition.x), currentPosition.y + (position.y - downPosition.y), getScaleX());
			
			if (tracker != null)
			{
				// Samples drag speed as delta over frame time divided by 100, later read back as
				// the fling velocity.
				tracker.AddEvent((position.x - downPosition.x) / Time.deltaTime / 100f, 
				                 (position.y - downPosition.y) / Time.deltaTime / 100f);
			}
		}

		if (mode == MAGNETO && magneto.active)
		{
			Vector3 pos = Utils.Copy(position);
			
			float scale = getScaleX();
			
			float sx = (size.x * scale) - size.x;
			float sy = (size.y * scale) - size.y;
			
			pos.x = (pos.x + (sx / 2f) - getX()) / scale;
			pos.y = (pos.y + (sy / 2f) - getY()) / scale;
			
			magneto.TouchMove(pos);
		} 

		if (lightOn)
		{
			Vector3 p = Utils.Copy(lightsPosition);

			// Lights move by the same delta, clamped to -512..512 and -300..300, and keep their
			// own z.
			lightsPosition.x = Mathf.Min(Mathf.Max(p.x + (position.x - downPosition.x), -512f), 512f);
			lightsPosition.y = Mathf.Min(Mathf.Max(p.y + (position.y - downPosition.y), -300f), 300f);
			lightsPosition.z = lights.localPosition.z;
		}

		downPosition = position;
	}
	
	private void onTouchPointerMove(Vector3 position)
	{
		position.x += 512f;
		position.y += 300f;

		if (mode == ZOOM)
		{
			float dist = Vector3.Distance(downPosition, position);
			// Scale follows the distance ratio; e.g. 100 to 150 units at scale 1 gives 1.5, which
			// is then clamped to the zoom range.
			float scale = dist / lastDistance * lastScale;
			
			if (scale < zoom_min)
				scale = zoom_min;

			if (scale > zoom_max)
				scale = zoom_max;
			
			move( getX(), getY(), scale);
		}
	}
	
	private void onTouchUp(Vector3 position)
	{
		position.x += 512f;
		position.y += 300f;

		if (!touched)
		{
			return;
		}
		
		if (mode == MOVE)
		{
			if (tracker != null)
			{
				// The last tracked velocity seeds the fling that Update slows to zero over one
				// second.
				startVelocityX = velocityX = tracker.getVelocityX();
				startVelocityY = velocityY = tracker.getVelocityY();
			}
			
			startAnimeTime = Time.time;
			touched = false;
			
			if (lightOn)
			{
				Vector3 lp = Utils.Copy(lights.localPosition);

				lp.x += 512f;
				lp.y += 300f;
				lp.z = 0f;

				// A tap means the press moved less than 25 units in total; with lights on, it must
				// also land within 125 units of the lights.
				if (targetObject && Vector3.Distance(startPosition, position) < 25f && Vector3.Distance(lp, position) < 125f )
				{
					Vector3 pos = Utils.Copy(position);
					
					float scale = getScaleX();
					
					float sx = (size.x * scale) - size.x;
					float sy = (size.y * scale) - size.y;
					
					pos.x = (pos.x + (sx / 2f) - getX()) / scale;
					pos.y = (pos.y + (sy / 2f) - getY()) / scale;
					
					// Calls messageName on targetObject with the content point as its argument.
					targetObject.SendMessage(messageName, pos);
				}
				
			}
			else
			if (targetObject && Vector3.Distance(startPosition, position) < 25f)
			{
				Vector3 pos = Utils.Copy(position);
				
				float scale = getScaleX();

				float sx = (size.x * scale) - size.x;
				float sy = (size.y * scale) - size.y;
				
				pos.x = (pos.x + (sx / 2f) - getX()) / scale;
				pos.y = (pos.y + (sy / 2f) - getY()) / scale;
				
				targetObject.SendMessage(messageName, pos);
			}
		}

		if (mode == MAGNETO && magneto.active)
		{
			Vector3 pos = Utils.Copy(position);
			
			float scale = getScaleX();
			
			float sx = (size.x * scale) - size.x;
			float sy = (size.y * scale) - size.y;
			
			pos.x = (pos.x + (sx / 2f) - getX()) / scale;
			pos.y = (pos.y + (sy / 2f) - getY()) / scale;
			
			magneto.TouchUp(pos);
		}

		lightOn = false;

		mode = NONE;
	}
	
	private void onTouchPointerUp(Vector3 position)
	{
		// Lifting the second finger drops to NONE, so the remaining finger neither pans nor zooms
		// until a new press.
		mode = NONE;
	}

	/// <summary>
	/// Held zoom buttons set a direction that Update applies each frame until ZoomFinish.
	/// </summary>
	public void ZoomInStart()
	{
		zoomDir = 1;
	}

	public void ZoomOutStart()
	{
		zoomDir = -1;
	}

	public void ZoomFinish()
	{
		zoomDir = 0;
	}
	
	public void ZoomOut()
	{
		// Sets the target scale to zoom_min and clamps the position again for that scale.
		move(getX(), getY(), zoom_min);
	}
}
