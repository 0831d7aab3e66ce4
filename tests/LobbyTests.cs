/*
 * Checks the lobby scene one job per test: the quest card and its countdown, tile locks and
 * dialogs, the back key, money and experience panels, sound, ads and the tester options. Most
 * tests open SceneMenu through Lobby, which closes the welcome and help dialogs. They then drive
 * it with Run commands or WaitFor loops over single frames. Results are read from the
 * GameController's dialogs, Game.current, PlayerPrefs, and the lines the host prints to Output for
 * music, sounds, analytics, ads and external calls. Some tests reload SceneMenu to check what the
 * load restores from saved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby's jobs, one test each, through the scene as the example builds it.
/// </summary>
public class LobbyTests : GameTest
{
	/// <summary>
	/// The background colour of a locked tile.
	/// </summary>
	static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f, 1);

	/// <summary>
	/// Runs frames until the condition holds or the time is up.
	/// </summary>
	static bool WaitFor(Func<bool> condition, float seconds)
	{
		// Checks before each frame, so a condition that already holds runs no frame. The final
		// check also catches a condition that became true on the last frame; false means the time
		// ran out.
		float end = Time.time + seconds;
		while (!condition() && Time.time < end)
		{
			Host.Frame();
		}
		return condition();
	}

	static string QaText(string button)
	{
		// The label of a tester button, which ends in " V" while its option is on.
		return Named(button).GetComponent<QAText>().text.text;
	}

	[Fact]
	public void QuestAppearsOnceTheWelcomeIsClosed()
	{
		Load("SceneMenu");
		Run("wait 2", "click ButtonWelcomeOk", "wait 2");
		// Closing the welcome alone brings no quest, even after 2 s.
		Assert.Empty(All<QuestSprite>());
		Run("click ButtonHelpClose", "wait 1.1");
		QuestSprite card = One<QuestSprite>();
		Quest quest = Game.current.quests.Single();
		Assert.Same(quest, card.quest);
		Assert.Equal("" + quest.bonus, card.textPrize.text);
		// The tile of the quest's level holds the same Quest instance as the card.
		Assert.Same(quest, One<GameController>().GetLevelByNo(quest.level).quest);
		Assert.Contains("play quest", Output);
	}

	[Fact]
	public void QuestDetailsShowTheTextAndAcceptOrRefuse()
	{
		string[] en = { "a tent", "a lantern", "a kettle", "a map", "a compass", "a rope", "a backpack", "a tea cup", "an axe" };
		// Both arrays are indexed by subject − 1, since subjects start at 1.
		string[] ru = { "палатка", "фонарь", "чайник", "карта", "компас", "верёвка", "рюкзак", "чайная чашка", "топор" };
		GameController controller = Lobby();
		Run("wait 1.1", "click QuestSprite(Clone)");
		QuestSprite card = One<QuestSprite>();
		Quest quest = card.quest;
		DialogQuestDetails details = controller.questDetailDialog;
		Assert.True(details.isVisible);
		Assert.Matches("^Captain Jack [a-z ]+ \"" + en[quest.subject - 1] + "\"$", details.textQuest.text);
		Assert.Equal("Reward: " + quest.bonus, details.textBonus.text);

		Run("click ButtonRefuse");
		Assert.False(details.isVisible);
		Assert.Contains(quest, Game.current.quests);
		// A refused quest stays listed, and its card shows an arrow toward its tile.
		Assert.True(card.arrowLeft.activeSelf || card.arrowRight.activeSelf);

		// The language is read when the dialog next opens, so the same quest is now shown in
		// Russian.
		Translate.language = 1;
		Run("click QuestSprite(Clone)");
		Assert.Matches("^Капитан Джек [а-яё ]+ \"" + ru[quest.subject - 1] + "\"$", details.textQuest.text);
		Assert.Equal("Награда: " + quest.bonus, details.textBonus.text);
		Run("click ButtonAccept");
		Assert.False(details.isVisible);
		Assert.True(quest.accepted);
		Assert.False(card.arrowLeft.activeSelf || card.arrowRight.activeSelf);
		// Accepting moves the pointer from the card to the tile's own arrow.
		Assert.True(controller.GetLevelByNo(quest.level).arrow.activeSelf);
	}

	[Fact]
	public void PlayGoesThroughTheLoadingSceneToTheGame()
	{
		Lobby();
		Run("wait 1.1", "click QuestSprite(Clone)");
		Quest quest = Game.current.quests.Single();
		Run("click ButtonPlay");
		// Play only sets the target scene; the switch follows on later frames.
		Assert.Equal("SceneMain", Loader.SCENE);
		Assert.Same(quest, ExchangeData.quest);
		Assert.Equal(new[] { quest.level, quest.side, quest.mode }, new[] { ExchangeData.level.levelNo, ExchangeData.level.side, ExchangeData.level.mode });
		// Playing removes the quest from the list, while ExchangeData keeps it for the round.
		Assert.Empty(Game.current.quests);
		Run("wait 1.1");
		Assert.Equal("SceneLoading", Host.Scene);
		// 1.1 s in the loading scene, then SceneMain.
		Run("wait 1.1");
		Assert.Equal("SceneMain", Host.Scene);
		Assert.NotNull(One<ControllerGame>());
	}

	[Fact]
	public void UnacceptedQuestIsAcceptedBelowFortySecondsAndExpiresAtZero()
	{
		GameController controller = Lobby();
		Run("wait 1.1");
		QuestSprite card = One<QuestSprite>();
		Quest quest = card.quest;
		LevelSprite tile = controller.GetLevelByNo(quest.level);
		Run("wait 10");
		// About 10 s after the card appears the timer reads 49 to 51, so it counts down roughly
		// one a second from about 60.
		Assert.InRange(quest.time, 49, 51);

		Run("click ButtonOptions");
		float paused = quest.time;
		// The options dialog pauses the countdown, so time is unchanged over 3 s.
		Run("wait 3");
		Assert.Equal(paused, quest.time);
		Run("click ButtonOptionsClose");

		Assert.True(WaitFor(() => quest.accepted, 12));
		// An unaccepted quest is accepted on its own once the timer drops below 40, so it is
		// caught between 39 and 40.
		Assert.InRange(quest.time, 39, 40);
		Run("wait 2.1");
		Assert.False(card.arrowLeft.activeSelf || card.arrowRight.activeSelf);

		// At most 100 half-second waits, 50 s, is enough for the timer to reach 0 and the quest to
		// expire.
		for (int i = 0; i < 100 && Game.current.quests.Contains(quest); i++)
		{
			Run("wait 0.5");
		}
		Assert.DoesNotContain(quest, Game.current.quests);
		// Expiry clears the quest from its tile as well as from the list.
		Assert.Null(tile.quest);
		Run("wait 1.1");
		Assert.True(card == null);
	}

	[Fact]
	public void LockedTileOpensTheErrorAndAnUnlockedOneItsDetails()
	{
		GameController controller = Lobby();
		Game.current.Find(1, 0);
		// Two of level 1's nine objects found, shown below as "Found: 2/9".
		Game.current.Find(1, 4);
		LevelSprite first = controller.GetLevelByNo(1);
		LevelSprite second = controller.GetLevelByNo(2);
		Assert.Equal("Base Camp", first.levelNameTextSprite.text);
		Assert.Equal(Color.white, first.background.color);
		// An unlocked tile shows exactly one corner.
		Assert.True(first.cornerLeft.activeSelf ^ first.cornerRight.activeSelf);
		Assert.Equal(Grey, second.background.color);
		Assert.False(second.levelNameTextSprite.gameObject.activeSelf || second.cornerLeft.activeSelf || second.cornerRight.activeSelf);

		// Screen y 355 hits tile 2, still locked at player level 1; y 255 hits tile 1.
		Run("tap 512 355");
		Assert.True(controller.dialogLevelError.isVisible);
		Assert.Equal("Reach level 2 to open this location", controller.dialogLevelError.text.text);
		Assert.False(controller.levelDetailDialog.isVisible);

		Run("click ButtonErrorClose", "tap 512 255");
		DialogLevelDetails details = controller.levelDetailDialog;
		Assert.True(details.isVisible);
		Assert.False(controller.dialogLevelError.isVisible);
		Assert.Equal(new[] { "Base Camp", "Found: 2/9", "Classic" }, new[] { details.textName.text, details.textFound.text, details.textMode.text });
		// Without a quest on the tile, the details offer no Play button.
		Assert.False(details.buttonPlay.activeSelf);

		// Once the tile holds a quest, the details play it.
		Run("click ButtonDetailsClose", "wait 1.1", "tap 512 255");
		Quest quest = Game.current.quests.Single();
		Assert.Same(quest, first.quest);
		Run("click ButtonDetailsPlay");
		Assert.Same(quest, ExchangeData.quest);
		Assert.Equal("SceneMain", Loader.SCENE);
	}

	[Fact]
	public void UnlockAllFromTheTesterUnlocksEveryTileOnTheNextLoad()
	{
		GameController controller = Lobby();
		Run("click ButtonTester", "click ButtonQALevels");
		Assert.Equal("Unlock All Levels V", QaText("ButtonQALevels"));
		// Until the next load the tiles keep their locked colour, though the option is on.
		Assert.Equal(Grey, controller.GetLevelByNo(25).background.color);

		// Clearing the static flag shows that the reload restores it from the stored preference.
		QA.UNLOCK_ALL = false;
		Load("SceneMenu");
		Assert.All(All<LevelSprite>(), tile => Assert.Equal(Color.white, tile.background.color));
		// Tile 2 now opens its details instead of the error.
		Run("tap 512 355");
		Assert.Equal("Savanna", One<GameController>().levelDetailDialog.textName.text);
	}

	[Fact]
	public void BackKeyClosesTheTopmostDialogThenAsksToExit()
	{
		Load("SceneMenu");
		GameController c = One<GameController>();
		// The welcome lies over the help, so the first Escape closes only the welcome.
		Run("key Escape");
		Assert.False(c.dialogWelcome.isVisible);
		Assert.True(c.dialogMainHelp.isVisible);
		Run("key Escape", "wait 1.1");
		Assert.False(c.dialogMainHelp.isVisible);
		Assert.Single(All<QuestSprite>());

		// The locked tile's error opens over the options dialog (dialogConform1); Escape closes
		// the error first and the options next.
		Run("click ButtonOptions", "click LevelSprite(Clone) 2", "key Escape");
		Assert.False(c.dialogLevelError.isVisible);
		Assert.True(c.dialogConform1.isVisible);
		Run("key Escape");
		Assert.False(c.dialogConform1.isVisible);

		// The bag opens over the collections, and Escape closes them in that order.
		Run("click ButtonCollections", "tap 512 255", "key Escape");
		Assert.False(c.dialogBag.isVisible);
		Assert.True(c.dialogCollections.isVisible);
		Run("key Escape");
		Assert.False(c.dialogCollections.isVisible);

		// With no dialog left, Escape asks to exit; a second Escape dismisses the question without
		// quitting.
		Run("key Escape");
		Assert.True(c.dialogExit.isVisible);
		Run("key Escape");
		Assert.False(c.dialogExit.isVisible);
		Assert.False(Host.Quit);
		Run("key Escape", "click ButtonExitYes");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void ProgressAndQuestsSurviveARestartAndResetStartsANewGame()
	{
		Lobby();
		Run("wait 1.1");
		Quest quest = Game.current.quests.Single();
		Game.current.player_xp = 120;
		Game.current.Find(1, 3);
		Level five = Game.current.levels[5];
		// The loop only reads currentMode, so the read itself must change mode. It runs until
		// level 5 holds a mode other than 1, a value the restart must then keep.
		while (five.mode == 1)
		{
			_ = five.currentMode;
		}
		int mode = five.mode;

		// Clears the objects and the game in memory but keeps the data folder, as a restart would.
		Host.Reset();
		Game.current = null;
		Load("SceneMenu");
		GameController c = One<GameController>();
		// A returning player gets no welcome.
		Assert.False(c.dialogWelcome.isVisible);
		Quest restored = Game.current.quests.Single();
		Assert.Equal(new object[] { quest.level, quest.subject, quest.bonus, quest.text_en }, new object[] { restored.level, restored.subject, restored.bonus, restored.text_en });
		Assert.Same(restored, One<QuestSprite>().quest);
		Assert.Equal(120, Game.current.player_xp);
		Assert.True(Game.current.Finded(1, 3));
		Assert.Equal(mode, Game.current.GetMode(5));

		Run("click ButtonOptions", "click ButtonReset");
		Assert.True(c.dialogConform2.isVisible);
		// Resetting reloads the lobby as for a new player: welcome shown, no quests, no
		// experience, nothing found.
		Run("click ButtonResetYes", "wait 0.1");
		Assert.Equal("SceneMenu", Host.Scene);
		Assert.True(One<GameController>().dialogWelcome.isVisible);
		Assert.Empty(Game.current.quests);
		Assert.Equal(0, Game.current.player_xp);
		Assert.False(Game.current.Finded(1, 3));
	}

	[Fact]
	public void ChangeAnimatedCountsTheShownMoneyInDecadeSteps()
	{
		Lobby();
		PanelMoney panel = One<PanelMoney>();
		// The stored value changes at once from 100 to 1600, while the display counts toward it.
		PanelMoney.ChangeAnimated(1500);
		Assert.Equal(1600, PlayerPrefs.GetInt("current_money"));
		List<string> shown = Shown(panel.text, 3);
		// The display fills the largest decade first: 100, then 1100 to 1500 by hundreds, 1510 to
		// 1590 by tens, and 1591 to 1600 by ones.
		IEnumerable<int> steps = new[] { 100 }.Concat(Enumerable.Range(1, 5).Select(i => 1000 + 100 * i))
			.Concat(Enumerable.Range(1, 9).Select(i => 1500 + 10 * i)).Concat(Enumerable.Range(1, 10).Select(i => 1590 + i));
		// Format adds thousands separators, as in "1,600".
		Assert.Equal(steps.Select(PanelMoney.Format), shown);

		PanelMoney.ChangeAnimated(-12);
		Assert.Equal(1588, PlayerPrefs.GetInt("current_money"));
		shown = Shown(panel.text, 1);
		// Going down by 12 also steps the tens first, then the ones: 1600, 1590, 1589, 1588.
		Assert.Equal(new[] { "1,600", "1,590", "1,589", "1,588" }, shown);
		Assert.Equal("1,588", One<PanelMoneyShow>().text.text);
	}

	[Fact]
	public void EnoughExperienceShowsTheLevelUpDialog()
	{
		Game.current = new Game { player_xp = 450 };
		Load("SceneMenu");
		PanelExperience panel = One<PanelExperience>();
		// Loading levels the player up from the experience: 450 passes the 400 needed for level 2,
		// and 50 of the next 800 remain.
		Assert.Equal(2, Game.current.player_level);
		Assert.Equal("50 / 800", panel.text.text);
		// The level label keeps the old level until the dialog shows, 0.12 s in.
		Assert.Equal("1", panel.textLevel.text);
		Assert.False(panel.levelUpDialog.isVisible);
		Run("wait 0.12");
		Assert.True(panel.levelUpDialog.isVisible);
		Assert.Equal("You have reached level 2!", panel.levelUpDialog.text.text);
		Assert.Equal("2", panel.textLevel.text);
		// Reaching level 2 unlocks tile 2.
		Assert.Equal(Color.white, One<GameController>().GetLevelByNo(2).background.color);

		// Past the last tile there is nothing to open.
		Game.current = new Game { player_level = 25, player_xp = 10000 };
		Load("SceneMenu");
		Run("wait 0.12");
		Assert.True(One<PanelExperience>().levelUpDialog.isVisible);
	}

	[Fact]
	public void MusicAndSoundButtonsToggle()
	{
		Lobby();
		Assert.Contains("loop lobby", Output);
		Assert.False(One<ButtonMusic>().disabledIcon.activeSelf);
		Run("click ButtonMusic");
		// The default of 1 means the assert passes only if 0 was really stored.
		Assert.Equal(0, PlayerPrefs.GetInt("pref_music", 1));
		Assert.True(One<ButtonMusic>().disabledIcon.activeSelf);
		Assert.Contains("stop lobby", Output);
		Output.Clear();
		Load("SceneMenu");
		// With music off, a new load starts no loop.
		Assert.DoesNotContain("loop lobby", Output);
		Run("click ButtonMusic");
		// The default of 0 here ensures the 1 was stored.
		Assert.Equal(1, PlayerPrefs.GetInt("pref_music", 0));
		Assert.Contains("loop lobby", Output);

		Run("click ButtonSound");
		Assert.Equal(0, PlayerPrefs.GetInt("pref_sound", 1));
		Assert.True(One<ButtonSound>().disabledIcon.activeSelf);
		Output.Clear();
		Run("click ButtonOptions", "click ButtonOptionsClose");
		// With sound off, opening and closing a dialog plays nothing.
		Assert.DoesNotContain(Output, line => line.StartsWith("play "));
		Run("click ButtonSound", "click ButtonOptions");
		Assert.Contains("play open_dialog", Output);
	}

	[Fact]
	public void CheckboxesSwitchTheSunAndTheButterflyAndTheDragAreaMovesTheView()
	{
		Lobby();
		Run("wait 3.1");
		InfiniteRotation sun = One<InfiniteRotation>();
		Run("click SunSwitch", "click ButterflySwitch");
		Assert.False(sun.enabled);
		Assert.Null(Named("Butterfly"));
		Run("click SunSwitch", "click ButterflySwitch");
		Assert.True(sun.enabled);
		Assert.NotNull(Named("Butterfly"));

		Run("drag 512 300 412 240");
		// A drag outside the drag area leaves the camera where it is.
		Assert.Equal(new Vector3(512, 300, -500), Camera.main.transform.position);
		Run("drag 500 560 400 500");
		// The finger moved by (−100, −60), and the camera moved from (512, 300) by (+100, +60),
		// opposite the finger.
		Assert.Equal(new Vector3(612, 360, -500), Camera.main.transform.position);
	}

	[Fact]
	public void OptionsShowTheVersionAndFeedbackOpensTheMailApp()
	{
		GameController c = Lobby();
		Run("click ButtonOptions");
		Assert.Equal("Version 1.5", c.dialogConform1.textVersion.text);
		Run("click ButtonFeedback");
		// The feedback button closes the options before calling out to the mail app.
		Assert.False(c.dialogConform1.isVisible);
		string mail = Output.Single(l => l.StartsWith("com.brinerel.unitymessaging.UnityMessaging.openEmailApp(Safari Adventure game issue, "));
		Assert.Contains("Safari Adventure v1.5", mail);
		Assert.EndsWith(", support@studio.example)", mail);
	}

	[Fact]
	public void MoreGamesOpensTheCrossPromotion()
	{
		Lobby();
		Run("click MoreGamesButton");
		Assert.Contains("AFServerLib: more games", Output);
	}

	[Fact]
	public void BoxTileOpensTheBagWithFoundItemsInColour()
	{
		Lobby();
		Game.current.Find(1, 2);
		Run("click ButtonCollections", "tap 512 255");
		DialogBag bag = One<DialogBag>();
		Assert.True(bag.isVisible);
		Assert.Equal("Base Camp", bag.collection.title.text);
		for (int i = 0; i < 9; i++)
		{
			tk2dSprite image = bag.collection.images[i];
			Assert.NotNull(image.Collection);
			// Only the found object (index 2) is in full colour; the others are black at alpha
			// 190/255.
			Assert.Equal(i == 2 ? Color.white : new Color(0, 0, 0, 190f / 255f), image.color);
		}
		// Each image must find its texture; a missing one prints a "texture not found" line.
		Assert.DoesNotContain(Output, l => l.StartsWith("texture not found"));
	}

	[Fact]
	public void AdShowsFromLevelThreeUntilAPaidPurchase()
	{
		const string ad = "Ads: fullscreen ad";
		Game.current = new Game { player_level = 2 };
		Load("SceneMenu");
		// No fullscreen ad below player level 3.
		Assert.DoesNotContain(ad, Output);
		Game.current.player_level = 3;
		Load("SceneMenu");
		Assert.Contains(ad, Output);

		InAppPurchases shop = One<InAppPurchases>();
		shop.Purchase("remove_ads");
		Assert.Contains("Billing: purchase remove_ads", Output);
		// Starting the purchase changes nothing until it is reported done.
		Assert.True(Constants.ADS_ENABLED);
		shop.OnPurchaseDone(true, null);
		// A success with no purchase record keeps the ads.
		Assert.True(Constants.ADS_ENABLED);
		shop.OnPurchaseDone(true, new Purchase { sku = "remove_ads" });
		// Only a completed remove_ads purchase turns the ads off; the next load then shows none.
		Assert.False(Constants.ADS_ENABLED);
		Output.Clear();
		Load("SceneMenu");
		Assert.DoesNotContain(ad, Output);
	}

	[Fact]
	public void TesterButtonsSetAndStoreTheOptions()
	{
		GameController c = Lobby();
		ControllerCommonDialog tester = One<ControllerCommonDialog>();
		Run("click ButtonQADebug");
		Assert.True(tester.isVisible);
		Run("click ButtonQAHints", "click ButtonQATime", "click ButtonQARateMe");
		Assert.Equal("Infinite Hints V", QaText("ButtonQAHints"));
		Assert.Equal("Infinite Time V", QaText("ButtonQATime"));
		// Each toggle is stored as 1 in PlayerPrefs.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("QA_INFINITE_HINTS"), PlayerPrefs.GetInt("QA_INFINITE_TIME"), PlayerPrefs.GetInt("SHOW_RATE_ME") });

		List<int> counts = new List<int>();
		for (int i = 0; i < 3; i++)
		{
			Run("click ButtonQAObjects");
			counts.Add(QA.COUNT);
		}
		// The object-count button cycles 15 → 50 → 1 → 15.
		Assert.Equal(new[] { 50, 1, 15 }, counts);
		Assert.Equal("Find 15 objects", QaText("ButtonQAObjects"));

		Game.current.timeHint1 = Game.current.timeHint2 = Game.current.timeHint3 = DateTime.Now;
		Run("click ButtonQAResetHints", "click ButtonQAClose");
		// Resetting hints sets each charge start to DateTime.MinValue, so the hints read as
		// charged.
		Assert.Equal(new[] { DateTime.MinValue, DateTime.MinValue, DateTime.MinValue }, new[] { Game.current.timeHint1, Game.current.timeHint2, Game.current.timeHint3 });
		Assert.False(tester.isVisible);

		QA.INFINITE_HINTS = QA.INFINITE_TIME = false;
		Load("SceneMenu");
		// The flags were cleared in memory; the reload restores them from PlayerPrefs.
		Assert.True(QA.INFINITE_HINTS && QA.INFINITE_TIME);
	}

	[Fact]
	public void MoreGamesButtonBlinks()
	{
		Lobby();
		ButtonAnimeSprite blink = One<ButtonAnimeSprite>();
		Assert.False(blink.anime1.activeSelf || blink.anime2.activeSelf);
		// Within 5.1 s both blink sprites switch on together.
		Assert.True(WaitFor(() => blink.anime1.activeSelf, 5.1f));
		Assert.True(blink.anime2.activeSelf);
		Run("wait 0.9");
		Assert.True(blink.anime1.activeSelf);
		Run("wait 0.2");
		// They are still on after 0.9 s and off after 1.1 s, and the blink then comes round again.
		Assert.False(blink.anime1.activeSelf || blink.anime2.activeSelf);
		Assert.True(WaitFor(() => blink.anime1.activeSelf, 5.1f));
	}

	[Fact]
	public void MenuButtonSlidesTheMenuOpenAndClosed()
	{
		Lobby();
		ButtonMenu menu = One<ButtonMenu>();
		Transform closed = menu.menuClosed.transform;
		Transform opened = menu.menuOpened.transform;
		Assert.True(opened.localPosition == new Vector3(210, 100, -1));
		Run("click ButtonMenu", "wait 0.1", "click ButtonMenu", "wait 0.6");
		Assert.True(closed.localPosition == new Vector3(250, 190, -1));
		Assert.True(opened.localPosition == new Vector3(-40, -150, -1));
		// From here each click moves the opened panel between (−40, −150) and (210, 100) within
		// 0.6 s.
		Run("click ButtonMenu", "wait 0.6");
		Assert.True(opened.localPosition == new Vector3(210, 100, -1));
		Assert.True(closed.localPosition == new Vector3(0, -60, -1));
		Run("click ButtonMenu", "wait 0.6");
		Assert.True(opened.localPosition == new Vector3(-40, -150, -1));
	}
}
