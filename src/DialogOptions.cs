using UnityEngine;

/// <summary>
/// The options dialog; shows the game version that the feedback mail reports.
/// </summary>
public class DialogOptions : Dialog
{
	public tk2dTextMesh textVersion;

	public void Prepare()
	{
		textVersion.text = string.Format(Texts.Get(Texts.VERSION), "1.5");
		textVersion.Commit();
	}
}
