/*
 * Blinks two child objects forever: each is shown for one second, then hidden for a random one to
 * five seconds.
 */
using UnityEngine;

public class ButtonAnimeSprite : MonoBehaviour {

	public GameObject anime1;
	public GameObject anime2;
	
	void Awake()
	{
		Off();
	}
	
	void On()
	{
		anime1.SetActive(true);
		anime2.SetActive(true);
		Invoke("Off",1);
	}
	
	void Off()
	{
		anime1.SetActive(false);
		anime2.SetActive(false);
		// A positive draw modulo 5 adds 0 to 4 seconds to the hidden wait.
		Invoke("On",1+(RND.Range(1,100)%5));
	}
}
