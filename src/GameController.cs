/*
 * Drives the lobby scene. Start turns each saved quest into a QuestSprite on the left or right
 * panel and marks its level, then QuestCycle runs once a second. Each QuestCycle tick retires one
 * expired quest or else asks the Game for a new one. QuestCycle and RemoveQuest update both the
 * Game and the two per-panel sprite lists. Back-style keys close the first visible dialog in a
 * fixed order, quest clicks highlight a level through the single activeLevel field, and leaving
 * the scene saves the game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GameController : MonoBehaviour {
	
	public Transform questPanelLeft;
	public Transform questPanelRight;
	public GameObject questSpritePrefab;
	public WidgetHorizontalScrollView levelContainer;
	public DialogLevelDetails levelDetailDialog;
	public Dialog dialogLevelUp;
	public DialogQuestDetails questDetailDialog;
	public DialogOptions dialogConform1;
	public Dialog dialogConform2;
	public Dialog dialogWelcome;
	public DialogLevelError dialogLevelError;
	public Dialog dialogMainHelp;
	public Dialog dialogCollections;
	public Dialog dialogBag;
	public Dialog dialogExit;
	
	
	/// <summary>
	/// Sprites per panel in display order; after a removal each one's list index is passed to
	/// QuestSprite.Refresh.
	/// </summary>
	private List<QuestSprite> questSpritesLeft = new List<QuestSprite>();
	private List<QuestSprite> questSpritesRight = new List<QuestSprite>();
	/// <summary>
	/// The level highlighted for a quest; the old one is always deactivated before a new one is
	/// set, so at most one is active.
	/// </summary>
	private LevelSprite activeLevel;
	
	private Game game;
	
	/// <summary>
	/// Loads saved state only when no Game exists yet, so a Game already in memory is reused.
	/// </summary>
	void Awake()
	{
		if (Game.current == null)
        {
            SaveLoad.Load();
        }
		game = Game.current;
	}
	
	void Start()
	{
		MusicManager.PlayLobby();
		game.CheckQuest();
		
		int count = game.questsCount;
		for(int i=0;i<count;i++)
		{
			Quest quest = game.GetQuest(i);
			// Restored quests have their remaining time capped at 60 and are treated as accepted;
			// Init gets false here, where GenerateQuest passes true.
			if(quest.time>60)
			{
				quest.time = 60;
			}
			quest.accepted = true;
			GameObject go = (GameObject)Instantiate(questSpritePrefab);
			QuestSprite qs = go.GetComponent<QuestSprite>();
			qs.Init(this,quest,quest.panel==1?questPanelLeft:questPanelRight,false);
			if(quest.panel==1)
			{
				questSpritesLeft.Add(qs);
			}
			else
			{
				questSpritesRight.Add(qs);
			}
			LevelSprite level = GetLevelByNo(quest.level);
			level.SetQuest(quest);
		}
		
		
		// The welcome dialog is shown only while the welcome_show pref is 0, and the pref is set
		// to 1 at once. While the welcome is up the quest cycle is not started here;
		// OnCloseWelcome starts it instead.
		if(PlayerPrefs.GetInt("welcome_show",0)==0)
		{
			PlayerPrefs.SetInt("welcome_show",1);
			dialogWelcome.Show();
		}
		else
		{
			InvokeRepeating("QuestCycle",1,1f);
		}
		
		// Fullscreen ads need player level 3 or more and ADS_ENABLED, which a successful purchase
		// clears.
		if(game.player_level>=3 && Constants.ADS_ENABLED)
		{
			AmazonAdsController.ShowFullscreenAds();
		}
	}
	
	public void OnCloseWelcome()
	{
		dialogWelcome.Hide();
		ShowMainHelp();
		InvokeRepeating("QuestCycle",1,1f);
	}
	
	public void OnClickCollections()
	{
		SoundManager.PlayClick();
		SoundManager.OpenDialog();
		dialogCollections.Show();
	}
	
	//===============================================================
	
	void Update()
	{
		// Escape, Home and Menu all act as a back key.
		if(Input.GetKeyDown(KeyCode.Escape) 
			|| Input.GetKeyDown(KeyCode.Home) 
			|| Input.GetKeyDown(KeyCode.Menu))
		{
			OnClickHome();
		}
	}
	
	/// <summary>
	/// Closes only the first visible dialog in this order, so stacked dialogs close one per key
	/// press; with none open it opens the exit dialog.
	/// </summary>
	private void OnClickHome()
	{
		if(dialogExit.isVisible)
		{
			dialogExit.Hide();
		}
		else if(dialogBag.isVisible)
		{
			dialogBag.Hide();
		}
		else if(dialogCollections.isVisible)
		{
			dialogCollections.Hide();
		}
		else if(dialogMainHelp.isVisible)
		{
			dialogMainHelp.Hide();
		}
		else if(dialogWelcome.isVisible)
		{
			// Closing the welcome this way also shows main help and starts the quest cycle.
			dialogWelcome.Hide();
			OnCloseWelcome();
		}
		else if(dialogLevelError.isVisible)
		{
			dialogLevelError.Hide();
		}
		else if(dialogConform2.isVisible)
		{
			dialogConform2.Hide();
		}
		else if(dialogConform1.isVisible)
		{
			dialogConform1.Hide();
		}
		else if(dialogLevelUp.isVisible)
		{
			dialogLevelUp.Hide();
		}
		else if(questDetailDialog.isVisible)
		{
			questDetailDialog.Hide();
		}
		else if(levelDetailDialog.isVisible)
		{
			levelDetailDialog.Hide();
		}	else
		{
			SoundManager.OpenDialog();
			dialogExit.Show();
		}
	}
	
	public void OnClickExit()
	{
		SoundManager.PlayClick();
		Application.Quit();
	}
	
	public void OnClickOptions()
	{
		SoundManager.OpenDialog();
		// Prepare runs before Show so the dialog opens with fresh content.
		dialogConform1.Prepare();
		dialogConform1.Show();
	}
	
	public void GenerateQuest()
	{
		// Does nothing unless the Game allows a new quest.
		if(game.canGenerateQuest)
		{
			SoundManager.PlayQuest();
			Quest quest = game.CreateQuest();
			
			
			string subject_name = string.Empty;
			// TEXTS/<level> holds lines made of a numeric subject id and then words. The words
			// after the id matching quest.subject become subject_name, each followed by a space;
			// e.g. 7 red apple gives red apple with a trailing space for subject 7. A line whose
			// first token is not a number, including an empty line, makes Convert.ToInt16 throw.
			// With no match, subject_name stays empty.
			TextAsset asset = Resources.Load("TEXTS/"+quest.level) as TextAsset;
			
			StringReader reader = new StringReader(asset.text);
			string line = reader.ReadLine();
			while(line!=null)
			{
				string[] split = line.Split(' ');
				if(split!=null)
				{
					if(split.Length>0)
					{
						int id = Convert.ToInt16(split[0]);
						if(id==quest.subject)
						{
							subject_name = string.Empty;
							
							for(int i=1;i<split.Length;i++)
							{
								subject_name+=split[i]+" ";
							}
							break;
						}
					}
				}
					
				line = reader.ReadLine();
			}
			
			
			// Language indexes 0 and 1 fill text_en and text_ru.
			quest.text_en = GeneratorText.GetText(quest.face,subject_name,0);
			quest.text_ru = GeneratorText.GetText(quest.face,subject_name,1);
			
			// Panels hold four sprites before they count as full: with room on both sides the side
			// is random, otherwise the side with room is used. If both are full, panel keeps the
			// value it already had.
			if(questSpritesLeft.Count<4 && questSpritesRight.Count<4)
			{
				quest.panel = (RND.TrueFalse()?1:2);
			}
			else if(questSpritesLeft.Count<4)
			{
				quest.panel = 1;
			}
			else if(questSpritesRight.Count<4)
			{
				quest.panel = 2;
			}

			GameObject go = (GameObject)Instantiate(questSpritePrefab);
			QuestSprite qs = go.GetComponent<QuestSprite>();
			// Any panel value other than 1 puts the sprite on the right list.
			qs.Init(this,quest,quest.panel==1?questPanelLeft:questPanelRight,true);
			if(quest.panel==1)
			{
				questSpritesLeft.Add(qs);
			}
			else
			{
				questSpritesRight.Add(qs);
			}
			LevelSprite level = GetLevelByNo(quest.level);
			level.SetQuest(quest);
		}
	}

	public void QuestCycle()
	{
		// Nothing happens while any dialog is visible. Each call retires at most one quest whose
		// time reached zero, left panel first, and only when none expired does it try to generate
		// one.
		if(IsDialogVisible()) return;
		
		foreach(QuestSprite qs in questSpritesLeft)
		{
			Quest quest = qs.quest;
			if(quest.time<=0)
			{
				SoundManager.PlayQuest();
				// Returning right after Remove keeps the outer foreach from going on over the
				// changed list.
				questSpritesLeft.Remove(qs);
				game.RemoveQuest(quest);
				qs.Kill();
				
				LevelSprite level = GetLevelByNo(quest.level);
				level.SetQuest(null);
				
				// Re-indexes the remaining sprites 0, 1, 2 and so on so they close the gap.
				int index = 0;
				foreach(QuestSprite _qs in questSpritesLeft)
				{
					_qs.Refresh(index);
					index++;
				}
				
				return;
			}
		}
		
		foreach(QuestSprite qs in questSpritesRight)
		{
			Quest quest = qs.quest;
			if(quest.time<=0)
			{
				SoundManager.PlayQuest();
				questSpritesRight.Remove(qs);
				game.RemoveQuest(quest);
				qs.Kill();
				
				LevelSprite level = GetLevelByNo(quest.level);
				level.SetQuest(null);
				
				int index = 0;
				foreach(QuestSprite _qs in questSpritesRight)
				{
					_qs.Refresh(index);
					index++;
				}
				
				return;
			}
		}
		
		GenerateQuest();
	}
	
	public int GetQuestsCount(int panel)
	{
		// Panel 1 is the left list; any other value counts as right.
		return panel==1?questSpritesLeft.Count:questSpritesRight.Count;
	}
	
	//===============================================================
	
	public void OnLockedLevelClick(LevelSprite level)
	{
		SoundManager.PlayError();
		dialogLevelError.Prepare(level.levelNo);
		dialogLevelError.Show();
	}
	
	public void UnlockLevel(int level)
	{
		levelContainer.UnlockLevel(level);
	}
	
	public void OnLevelClick(LevelSprite level)
	{
		SoundManager.OpenDialog();
		levelDetailDialog.Prepare(this,level);
		levelDetailDialog.Show();
	}
	
	public LevelSprite GetLevelByNo(int levelNo)
	{
		return levelContainer.GetLevelByNo(levelNo);
	}
	
	//===============================================================
	
	public void OnQuestClick(Quest quest)
	{
		SoundManager.OpenDialog();
		if(activeLevel!=null)
		{
			activeLevel.DeActivate();
			activeLevel = null;
		}
		
		// Only accepted quests get their level highlighted; for other quests the click just clears
		// the previous highlight.
		if(quest.accepted)
		{
			activeLevel = GetLevelByNo(quest.level);
			activeLevel.Activate();
		}
		
		questDetailDialog.Show(this,quest);
	}
	
	public void ShowMainHelp()
	{
		SoundManager.PlayFairyFinish();
		dialogMainHelp.Show();
	}
	
	public bool IsDialogVisible()
	{
		// Checks the same dialogs as OnClickHome, so the quest cycle pauses whenever back would
		// close something.
		if(dialogExit.isVisible) return true;
		if(dialogBag.isVisible) return true;
		if(dialogCollections.isVisible) return true;
		if(dialogMainHelp.isVisible) return true;
		if(dialogLevelError.isVisible) return true;
		if(dialogWelcome.isVisible) return true;
		if(dialogConform2.isVisible) return true;
		if(dialogConform1.isVisible) return true;
		if(dialogLevelUp.isVisible) return true;
		if(questDetailDialog.isVisible) return true;
		if(levelDetailDialog.isVisible) return true;
		return false;
	}
	
	public void RefuseQuest(Quest quest)
	{
		// Only clears the level highlight; nothing here removes the quest.
		if(activeLevel!=null)
		{
			activeLevel.DeActivate();
			activeLevel = null;
		}
	}
	
	public void RemoveQuest(Quest quest)
	{
		if(quest!=null)
		{
			// Removes the quest from the Game and the first matching sprite from each list. The
			// sprite is not killed and the others are not re-indexed here.
			game.RemoveQuest(quest);
			foreach(QuestSprite qs in questSpritesLeft)
			{
				if(qs.Contains(quest))
				{
					questSpritesLeft.Remove(qs); 
					// break right after Remove ends the enumeration of the changed list.
					break;
				}
			}
			foreach(QuestSprite qs in questSpritesRight)
			{
				if(qs.Contains(quest))
				{
					questSpritesRight.Remove(qs); 
					break;
				}
			}
		}
	}
	
	public void AcceptQuest(Quest quest)
	{
		quest.accepted = true; 

		foreach(QuestSprite qs in questSpritesLeft)
		{
			// Every sprite in either list that holds the quest is marked accepted.
			if(qs.Contains(quest)) qs.Accept();
		}
		foreach(QuestSprite qs in questSpritesRight)
		{
			if(qs.Contains(quest)) qs.Accept();
		}
	}
	
	public void PlayQuest(Quest quest)
	{
		SoundManager.PlayStart();
		LevelData levelData = new LevelData();
		levelData.levelNo = quest.level;
		levelData.side = quest.side;
		levelData.mode = quest.mode;
		// Rewards come from GeneratorExp; e.g. level 3 in mode 1 gives 30+30+10 = 70.
		levelData.rewards = GeneratorExp.GetLevelExp(quest.level,quest.mode);
		levelData.index=1;

		// The scene switch hands the level over through static ExchangeData, and the Quest object
		// travels there after it is removed from the Game.
		ExchangeData.quest = quest;
		ExchangeData.level = levelData;
		
		game.RemoveQuest(quest);
		
		Loader.SCENE = "SceneMain";
		DestroyWithAlpha.Activate("SceneLoading");
	}
	 
	/// <summary>
	/// Unlike OnQuestClick, this highlights the level whether or not the quest is accepted.
	/// </summary>
	public void ShowQuest(Quest quest)
	{
		if(activeLevel!=null)
		{
			activeLevel.DeActivate();
			activeLevel = null;
		}
		activeLevel = GetLevelByNo(quest.level);
		activeLevel.Activate();
	}
	
	public void OnClickConform1Ok()
	{
		// Reset takes two confirmations: the options dialog's OK opens the second dialog, and only
		// its OK loads SceneReset.
		SoundManager.PlayClick();
		dialogConform1.Hide();
		dialogConform2.Show();
	}
	
	public void OnClickConform2Ok()
	{
		SoundManager.PlayClick();
		Application.LoadLevel("SceneReset");
	}
	
	void OnDestroy()
	{
		// Runs on every scene exit, including PlayQuest's load, so quest removals are saved.
		SaveLoad.Save();
	}
	
	public void OnClickFeedback()
	{
		SoundManager.PlayClick();
		// Builds a report body with device model, type, OS and language and hands it to an Android
		// Java plugin method that opens a mail app; AndroidJavaClass needs the Android runtime.
		dialogConform1.Hide();
		
		string body = "---------------------------------\nPlease let us know what's wrong and we'll get back to you as soon as we can.\n---------------------------------\nDevice Information\nSafari Adventure v"+1.5
			+"\nDevice: "+SystemInfo.deviceModel+" "+SystemInfo.deviceType
			+"\nOS Version: "+SystemInfo.operatingSystem
			+"\nLanguage: "+Application.systemLanguage.ToString()
			+"\n========================\n\n";

		AndroidJavaClass messagingClass = new AndroidJavaClass("com.brinerel.unitymessaging.UnityMessaging");
		messagingClass.CallStatic<bool>("openEmailApp","Safari Adventure game issue",body,"support@studio.example");
	}
	
	private string MyEscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
