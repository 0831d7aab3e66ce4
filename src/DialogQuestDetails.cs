using UnityEngine;

/// <summary>
/// Shows a quest's text and bonus, and lets the player accept, play or refuse it.
/// </summary>
public class DialogQuestDetails : Dialog
{
	public tk2dTextMesh textQuest;
	public tk2dTextMesh textBonus;

	GameController controller;
	Quest quest;

	public void Show(GameController controller, Quest quest)
	{
		this.controller = controller;
		this.quest = quest;
		textQuest.text = Translate.language == 1 ? quest.text_ru : quest.text_en;
		textQuest.Commit();
		textBonus.text = string.Format(Texts.Get(Texts.BONUS), quest.bonus);
		textBonus.Commit();
		Show();
	}

	public void OnClickAccept()
	{
		SoundManager.PlayClick();
		controller.AcceptQuest(quest);
		controller.ShowQuest(quest);
		Hide();
	}

	public void OnClickPlay()
	{
		controller.PlayQuest(quest);
	}

	public void OnClickRefuse()
	{
		SoundManager.PlayClick();
		controller.RefuseQuest(quest);
		Hide();
	}
}
