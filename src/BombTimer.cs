/*
 * Fades this object's text from full to zero alpha over one second.
 */
using UnityEngine;

public class BombTimer : MonoBehaviour {

	public void Kill()
	{
		TweenAlphaText anime = TweenAlphaText.Create(gameObject);
		anime.fromAlpha = 1;
		anime.toAlpha = 0;
		anime.duration = 1;
		anime.Play();
	}
}
