using UnityEngine;

/// <summary>
/// Shows a level's name, how many of its nine items were found and its current mode; its Play
/// button, shown while the tile holds a quest, plays that quest.
/// </summary>
public class DialogLevelDetails : Dialog
{
	public tk2dTextMesh textName;
	public tk2dTextMesh textFound;
	public tk2dTextMesh textMode;
	public GameObject buttonPlay;

	GameController controller;
	LevelSprite level;

	public void Prepare(GameController controller, LevelSprite level)
	{
		this.controller = controller;
		this.level = level;
		int found = 0;
		foreach (bool f in Game.current.GetFinded(level.levelNo))
		{
			if (f)
			{
				found++;
			}
		}
		textName.text = Texts.Get(Texts.LevelName[level.levelNo]);
		textName.Commit();
		textFound.text = string.Format(Texts.Get(Texts.FOUND), found);
		textFound.Commit();
		textMode.text = Texts.Get(Texts.MODE + level.mode);
		textMode.Commit();
		buttonPlay.SetActive(level.quest != null);
	}

	public void OnClickPlay()
	{
		controller.PlayQuest(level.quest);
	}
}
