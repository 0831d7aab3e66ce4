/*
 * Records recent x and y samples in two arrays of the same fixed size and averages them. Samples
 * fill slots in order until the cursor reaches the last slot; after that each new sample shifts
 * the window left by one and overwrites that last slot. X and Y share one cursor, so AddEventX and
 * AddEventY each advance it for both arrays.
 */
using UnityEngine;

public class VelocityTracker {
	
	const int SIZE = 10;
	
	float[] velocityX;
	float[] velocityY;
	int index;
	int size;
	
	public VelocityTracker()
	{
		init (SIZE);
	}
	
	public VelocityTracker(int count)
	{
		init(count);
	}
	
	void init(int count)
	{
		size = count;
		velocityX = new float[size];
		velocityY = new float[size];
	}
	
	public void Reset()
	{
		for(int i=0;i<size;i++)
		{
			velocityX[i] = 0;
			velocityY[i] = 0;
		}
		index = 0;
	}
	
	public void AddEvent(Vector2 position)
	{
		AddEvent (position.x,position.y);
	}
	
	public void AddEvent(Vector3 position)
	{
		AddEvent (position.x,position.y);
	}
	
	public void AddEvent(float x,float y)
	{
		// At the last slot the cursor stops and the window shifts, so the oldest sample is
		// dropped.
		if(index == size - 1)
		{
			for(int i=0;i<size-1;i++)
			{
				velocityX[i] = velocityX[i+1];
				velocityY[i] = velocityY[i+1];
			}
			velocityX[index] = x;
			velocityY[index] = y;
		}
		else
		{
			velocityX[index] = x;
			velocityY[index] = y;
			index++;
		}
	}
	
	public void AddEventX(float x)
	{
		if(index == size - 1)
		{
			for(int i=0;i<size-1;i++)
			{
				velocityX[i] = velocityX[i+1];
			}
			velocityX[index] = x;
			
		}
		else
		{
			velocityX[index] = x;
			index++;
		}
	}
	
	public void AddEventY(float y)
	{
		if(index == size - 1)
		{
			for(int i=0;i<size-1;i++)
			{
				velocityY[i] = velocityY[i+1];
			}
			velocityY[index] = y;
			
		}
		else
		{
			velocityY[index] = y;
			index++;
		}
	}
	
	public float getVelocityX()
	{
		// Returns 0 before any sample, which also avoids dividing by zero.
		if(index==0) return 0;
		float r = 0;
		// Sums slots 0 through index and divides by index; e.g. after samples 4 and 6 on a new or
		// reset tracker, index is 2, slot 2 is 0 and the result is (4+6+0)/2 = 5.
		for(int i=0;i<=index;i++)
		{
			r += velocityX[i];
		}
		return r/index;
	}
	
	public float getVelocityY()
	{
		if(index==0) return 0;
		float r = 0;
		for(int i=0;i<=index;i++)
		{
			r += velocityY[i];
		}
		return r/index;
	}
}
