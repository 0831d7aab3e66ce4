using UnityEngine;

/// <summary>
/// Announces the player's new level.
/// </summary>
public class DialogLevelUp : Dialog
{
	public tk2dTextMesh text;

	public void Prepare(int level)
	{
		text.text = string.Format(Texts.Get(Texts.LEVEL_UP), level);
		text.Commit();
	}
}
