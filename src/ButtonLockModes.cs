/*
 * Holds two icon objects and a lock flag; its three methods have empty bodies.
 */
using UnityEngine;

public class ButtonLockModes : MonoBehaviour
{
	public GameObject iconOff;
	public GameObject iconOn;

	public bool isLockModes = false;

	void Start()
	{
	}

	public void OnClick()
	{
	}

	private void Refresh()
	{
	}
}
