/*
 * Shows a sliding label with the text Texts.AVAILABLE followed by a m:ss time. Init finds the text
 * mesh, writes the time, and tweens the object in from x 513 to 113 over half a second. It plays
 * the tween back after 1.5 s and destroys the object after 3 s. Refresh only rewrites the text,
 * and does nothing before Init has set the mesh.
 */
using UnityEngine;

public class AvailablePrefab : MonoBehaviour {
	
	tk2dTextMesh text;
	TweenPosition anime;
	
	public void Refresh(int minutes,int seconds)
	{
		if(text!=null)
		{
			if(minutes == 0)
			{
				string s = seconds>9?(string.Empty+seconds):"0"+seconds;
				text.text = Texts.Get(Texts.AVAILABLE)+"0:"+s;
				text.Commit();
			}
			else
			{
				// seconds arrives as a total, and subtracting whole minutes leaves the remainder;
				// e.g. 125 with minutes 2 gives 5, shown as 2:05.
				seconds-=minutes*60;
				string s = seconds>9?(string.Empty+seconds):"0"+seconds;
				text.text = Texts.Get(Texts.AVAILABLE)+minutes+":"+s;
				text.Commit();
			}
		}
	}

	public void Init(int minutes,int seconds)
	{
		text = GetComponent<tk2dTextMesh>();

		if(minutes == 0)
		{
			string s = seconds>9?(string.Empty+seconds):"0"+seconds;
			text.text = Texts.Get(Texts.AVAILABLE)+"0:"+s;
			text.Commit();
		}
		else
		{
			seconds-=minutes*60;
			string s = seconds>9?(string.Empty+seconds):"0"+seconds;
			text.text = Texts.Get(Texts.AVAILABLE)+minutes+":"+s;
			text.Commit();
		}
		// Placing the object at the tween's start first keeps it from appearing at its prefab
		// position for a frame.
		transform.localPosition = new Vector3(513,67,-1);
		
		anime = gameObject.AddComponent<TweenPosition>();
		anime.from = new Vector3(513,67,-1);;
		anime.to = new Vector3(113,67,-1);
		anime.method = UITweener.Method.EaseIn ;
		anime.duration = 0.5f;
		anime.Play(true);
		Invoke("Revert",1.5f);
		Destroy(gameObject,3f);
	}
	
	void Revert()
	{
		anime.Play(false);
	}
}
