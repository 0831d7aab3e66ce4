/*
 * Holds on and off icon objects and a challenge-mode flag; its three methods have empty bodies.
 */
using UnityEngine;

public class ButtonChallengeMode : MonoBehaviour {

	public GameObject iconOff;
	public GameObject iconOn;
	
	public bool isChallengeMode;
	
	void Start()
	{
	}
	
	public void OnClick()
	{

	}
	
	void Refresh()
	{

	}

}
