using UnityEngine;

/// <summary>
/// Tells which player level opens a locked location (location N opens at player level N).
/// </summary>
public class DialogLevelError : Dialog
{
	public tk2dTextMesh text;

	public void Prepare(int levelNo)
	{
		text.text = string.Format(Texts.Get(Texts.LEVEL_LOCKED), levelNo);
		text.Commit();
	}
}
