/*
 * Plain holder for one hidden object's index, name, rect, text, component and hinted flag.
 */
using UnityEngine;

public class HiddenObjectData
{
	public int index;
	public string name;
	public Rect rect;
	public string text;
	public HiddenObject ho;
	public bool isHinted;
}
