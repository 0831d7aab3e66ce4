using UnityEngine;

/// <summary>
/// Announces the player's new level and opens that level's tile.
/// </summary>
public class DialogLevelUp : Dialog
{
	public tk2dTextMesh text;
	public GameController controller;

	public void Prepare(int level)
	{
		text.text = string.Format(Texts.Get(Texts.LEVEL_UP), level);
		text.Commit();
		// The grid holds 25 tiles; higher levels open none.
		if (level <= 25)
		{
			controller.UnlockLevel(level);
		}
	}
}
