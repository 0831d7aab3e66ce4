/*
 * Each test sets up a Game or a scene through the GameTest helpers (Lobby, Load, Run, One, All)
 * and then checks quests, level tiles, panels or the output of static helpers. Some tests save a
 * Game and load it again through SaveLoad so the menu's load path runs. The flags and settings
 * that the tests change, such as QA.INFINITE_TIME and Translate.language, are left for the
 * GameTest harness to reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the lobby's jobs rest on: quest generation and lifetime, tile lock and corners,
/// level-up, money format, texts and articles, the inclusive random range.
/// </summary>
public class RulesTests : GameTest
{
	[Fact]
	public void QuestsGoToTheHighestFreeLevelsFourAPanelEightAtMost()
	{
		// At level 9 the 10.1 s wait generates eight quests on levels 9 down to 2, with faces 1 to
		// 8, and leaves level 1 without a quest. For example, level 9 with mode 1 and side 2 gives
		// a bonus of 100 + 10 * 12 = 220.
		Game.current = new Game { player_level = 9 };
		GameController c = Lobby();
		Run("wait 10.1");
		List<Quest> quests = Game.current.quests;
		Assert.Equal(new[] { 9, 8, 7, 6, 5, 4, 3, 2 }, quests.Select(q => q.level));
		Assert.Equal(Enumerable.Range(1, 8), quests.Select(q => q.face));
		Assert.All(quests, q => Assert.Equal(100 + 10 * (q.level + q.mode + q.side), q.bonus));
		Assert.All(quests, q => Assert.Same(q, c.GetLevelByNo(q.level).quest));
		Assert.Null(c.GetLevelByNo(1).quest);
		foreach (Transform panel in new[] { c.questPanelLeft, c.questPanelRight })
		{
			List<QuestSprite> cards = All<QuestSprite>().Where(s => s.transform.parent == panel).ToList();
			// Each panel holds four cards spaced 103 apart, for example 152 - 49 = 103 and -54 -
			// (-157) = 103.
			Assert.Equal(new[] { 152f, 49f, -54f, -157f }, cards.Select(s => (float)System.Math.Round(s.transform.localPosition.y)).OrderByDescending(y => y));
		}
	}

	[Fact]
	public void OnLoadShortQuestsAreDroppedAndTheRestCappedAndAccepted()
	{
		Game game = new Game { player_level = 3 };
		// On load, the quest with 5 s left is dropped while the one with 5.5 s is kept. The 90 s
		// quest is capped to 60 s. Both survivors are accepted and show no arrows, and level 1
		// keeps no quest.
		game.quests.Add(new Quest { level = 1, time = 5, panel = 1 });
		game.quests.Add(new Quest { level = 2, time = 5.5f, panel = 2 });
		game.quests.Add(new Quest { level = 3, time = 90, panel = 1 });
		Game.current = game;
		SaveLoad.Save();
		Game.current = null;
		Load("SceneMenu");
		GameController c = One<GameController>();
		Assert.Equal(new[] { 2, 3 }, Game.current.quests.Select(q => q.level));
		Assert.Equal(60, Game.current.quests[1].time);
		Assert.All(Game.current.quests, q => Assert.True(q.accepted));
		Assert.Equal(2, All<QuestSprite>().Count);
		Assert.All(All<QuestSprite>(), s => Assert.False(s.arrowLeft.activeSelf || s.arrowRight.activeSelf));
		Assert.Null(c.GetLevelByNo(1).quest);
	}

	[Fact]
	public void InfiniteTimeStopsTheCountdown()
	{
		Lobby();
		// With INFINITE_TIME set, the lobby's single quest still has its 60 s after five seconds.
		QA.INFINITE_TIME = true;
		Run("wait 5");
		Assert.Equal(60, Game.current.quests.Single().time);
	}

	[Fact]
	public void TileCornerShowsTheQuestSideAndMode()
	{
		GameController c = Lobby();
		LevelSprite tile = c.GetLevelByNo(1);
		// Side 1 shows the left corner with sprite "mode" plus the mode. Side 2 shows the right
		// corner with a "_2" suffix, mirrored for mode 5 but not for mode 4. A locked tile, level
		// 2 here, shows no corner at all.
		tile.SetQuest(new Quest { side = 1, mode = 3 });
		Assert.True(tile.cornerLeft.activeSelf && !tile.cornerRight.activeSelf);
		Assert.Equal("mode3", tile.modeLeftSprite.spriteName);
		tile.SetQuest(new Quest { side = 2, mode = 5 });
		Assert.True(tile.cornerRight.activeSelf && !tile.cornerLeft.activeSelf);
		Assert.Equal("mode5_2", tile.modeRightSprite.spriteName);
		Assert.Equal(-1, tile.modeRightSprite.scale.x);
		tile.SetQuest(new Quest { side = 2, mode = 4 });
		Assert.Equal(1, tile.modeRightSprite.scale.x);
		LevelSprite locked = c.GetLevelByNo(2);
		locked.SetQuest(new Quest { side = 1, mode = 1 });
		Assert.False(locked.cornerLeft.activeSelf || locked.cornerRight.activeSelf);
	}

	[Fact]
	public void TapsUnderADialogOrDraggedOffATileOpenNothing()
	{
		GameController c = Lobby();
		// A tap made while the options dialog is open opens nothing, and so does a drag that ends
		// off the tile. A plain tap at the same point opens the level detail.
		Run("click ButtonOptions", "tap 512 255", "click ButtonOptionsClose");
		Assert.False(c.levelDetailDialog.isVisible);
		Run("drag 512 255 700 255", "wait 1");
		Assert.False(c.levelDetailDialog.isVisible);
		Run("tap 512 255");
		Assert.True(c.levelDetailDialog.isVisible);
	}

	[Fact]
	public void LevelGridInitPutsADraggedGridBackForGood()
	{
		Lobby();
		WidgetHorizontalScrollView grid = One<WidgetHorizontalScrollView>();
		// After a drag has moved the grid past 188, a second Init with the same bounds brings it
		// back to 0 within a second, and it stays there.
		grid.Init(-300, 300);
		Run("drag 512 255 700 255", "wait 2");
		Assert.True(grid.transform.localPosition.x > 188);
		grid.Init(-300, 300);
		Run("wait 1");
		Assert.Equal(0, grid.transform.localPosition.x, 0);
	}

	[Fact]
	public void LevelUpGivesOneLevelAStartAndDropsASurplusThatStillReachesIt()
	{
		// 1300 xp gives exactly one level-up, to level 2, and the bar reads "0 / 800", so the
		// surplus is not carried over. Loading again raises no further level and shows no dialog.
		Game.current = new Game { player_xp = 1300 };
		Load("SceneMenu");
		Assert.Equal(2, Game.current.player_level);
		Assert.Equal("0 / 800", One<PanelExperience>().text.text);
		Load("SceneMenu");
		Run("wait 0.2");
		Assert.Equal(2, Game.current.player_level);
		Assert.False(One<PanelExperience>().levelUpDialog.isVisible);

		// Negative xp is shown as "0 / 400".
		Game.current = new Game { player_xp = -5 };
		Load("SceneMenu");
		Assert.Equal("0 / 400", One<PanelExperience>().text.text);
	}

	[Fact]
	public void MoneyFormatGroupsThousandsAndKeepsTheMinusInFront()
	{
		// Thousands are grouped with commas and the minus stays in front, so -1234 gives "-1,234".
		Assert.Equal(new[] { "0", "999", "1,000", "1,234,567", "-123", "-1,234" }, new[] { 0, 999, 1000, 1234567, -123, -1234 }.Select(PanelMoney.Format));
	}

	[Fact]
	public void TextsTakeTheLanguagePartOfTheTableOrOfTheKey()
	{
		// Get takes a table entry or a key, and text before ';' is English while text after it is
		// Russian. A key with no ';' comes back whole for any language. Once Translate.language is
		// set to 1, it is the default.
		Assert.Equal("Base Camp", Texts.Get(Texts.LevelName[1]));
		Assert.Equal("Базовый лагерь", Texts.Get(Texts.LevelName[1], 1));
		Assert.Equal("tea cup", Texts.Get("tea cup;чайная чашка"));
		Assert.Equal("compass", Texts.Get("compass", 1));
		Translate.language = 1;
		Assert.Equal("Базовый лагерь", Texts.Get("LEVEL_1"));
		Assert.Equal("чайная чашка", Texts.Get("tea cup;чайная чашка"));
	}

	[Fact]
	public void EnglishQuestTextsTakeAOrAnAndRussianOnesNone()
	{
		// English texts put "a" or "an" before the item and lower-case it, as "Axe" becomes "an
		// axe". Russian texts take no article. When the language argument is left out,
		// Translate.language applies.
		Assert.Matches("^Captain Jack [a-z ]+ \"a tent\"$", GeneratorText.GetText(1, "tent;палатка ", 0));
		Assert.Matches("^Captain Jack [a-z ]+ \"an axe\"$", GeneratorText.GetText(1, "Axe;Топор", 0));
		Assert.Matches("^Captain Jack [a-z ]+ \"an yak\"$", GeneratorText.GetText(1, "yak;як", 0));
		Assert.Matches("^Капитан Джек [а-яё ]+ \"топор\"$", GeneratorText.GetText(1, "axe;топор", 1));
		Assert.Matches("^Professor Brown [a-z ]+ \"an axe\"$", GeneratorText.GetText(2, "axe;топор"));
		Translate.language = 1;
		Assert.Matches("^Профессор Браун [а-яё ]+ \"топор\"$", GeneratorText.GetText(2, "axe;топор"));
	}

	[Fact]
	public void RandomRangeIncludesItsMax()
	{
		// RND.Range(1, 2) yields both 1 and 2 over 300 draws. New quests cover subjects 1 to 9 and
		// both sides, and each PROMO text turns up among 300 generated lines.
		List<int> values = Enumerable.Range(0, 300).Select(i => RND.Range(1, 2)).ToList();
		Assert.Equal(new[] { 1, 2 }, values.Distinct().OrderBy(v => v));
		List<Quest> quests = Enumerable.Range(0, 300).Select(i => new Quest()).ToList();
		Assert.Equal(Enumerable.Range(1, 9), quests.Select(q => q.subject).Distinct().OrderBy(v => v));
		Assert.Equal(new[] { 1, 2 }, quests.Select(q => q.side).Distinct().OrderBy(v => v));
		HashSet<string> texts = new HashSet<string>(Enumerable.Range(0, 300).Select(i => GeneratorText.GetText(1, "axe", 0)));
		Assert.All(Texts.PROMO, p => Assert.Contains("Captain Jack " + Texts.Get(p) + " \"an axe\"", texts));
	}
}
