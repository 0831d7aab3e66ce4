using UnityEngine;

/// <summary>
/// Remembers a scale's x and y.
/// </summary>
public class Scaler
{
	public float x;
	public float y;

	public void Set(Vector3 scale)
	{
		x = scale.x;
		y = scale.y;
	}
}
