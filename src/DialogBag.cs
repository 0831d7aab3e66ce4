using UnityEngine;

/// <summary>
/// Shows a level's nine collection items.
/// </summary>
public class DialogBag : Dialog
{
	public WidgetCollection collection;

	public void Prepare(int levelNo)
	{
		collection.Prepare(levelNo);
	}
}
