/*
 * Plays rounds of SceneMain and checks how taps, drags and pinches find objects, open the shelf
 * and zoom or pan the field. Round puts a level and a quest into ExchangeData and loads the scene.
 * The helpers then drive the host one frame or one command at a time. Assertions read live
 * components through GameTest's All, One and Named, count analytics lines in Output, and check
 * saved progress in Game.current and PlayerPrefs. GameTest's constructor resets static state, so
 * each test starts from a new player.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
	// Level 1 as in MAPS/1.txt: rect centres in field coordinates (= screen pixels at zoom 1).
	static readonly string[] Names = { null, "tent", "lantern", "kettle", "map", "compass", "rope", "backpack", "tea cup", "axe" };

	/// <summary>
	/// Sets the exchange data before Load builds the scene and runs its first frame. subject is the
	/// data.index that the first test expects on the single quest object.
	/// </summary>
	void Round(int mode, int subject)
	{
		ExchangeData.level = new LevelData { levelNo = 1, mode = mode, index = 1, rewards = 50 };
		ExchangeData.quest = new Quest { level = 1, mode = mode, subject = subject, bonus = 130 };
		Load("SceneMain");
	}

	static HiddenObject Ho(int index)
	{
		// Gives null once the object has been found and removed, which the tests use as the sign
		// of a find. If two objects shared an index, it would throw.
		return All<HiddenObject>().SingleOrDefault(h => h.data.index == index);
	}

	void Tap(float x, float y)
	{
		// The invariant culture keeps decimals as 12.5 rather than 12,5, so the command parses the
		// same under any locale.
		Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", x, y));
	}

	void Tap(HiddenObject ho)
	{
		// Rect centres are field coordinates, so this hits the object only at zoom 1 with no pan.
		Tap(ho.data.rect.center.x, ho.data.rect.center.y);
	}

	/// <summary>
	/// Presses at the first point and holds the press at the second for half a second.
	/// </summary>
	static void Hold(float x1, float y1, float x2, float y2)
	{
		// One frame separates the press from the move, so the press is handled on its own. Wait
		// then runs half a second of frames while the press is still held.
		Host.MouseDown(new Vector2(x1, y1));
		Host.Frame();
		Host.MouseMove(new Vector2(x2, y2));
		Host.Wait(0.5f);
	}

	static void Release(float x, float y)
	{
		// A frame after the release lets the scene handle it before the next assertion.
		Host.MouseUp(new Vector2(x, y));
		Host.Frame();
	}

	int Events(string name)
	{
		// Counts whole lines only, so other events whose names merely contain this one are not
		// counted.
		return Output.Count(l => l == "Flurry: event " + name);
	}

	[Fact]
	public void RoundHasMinOfCountAndObjectsWithTheQuestSubject()
	{
		// Four of level 1's nine objects: the quest's subject 8 must be one of them, and the
		// indices must be distinct.
		QA.COUNT = 4;
		Round(1, 8);
		var hos = All<HiddenObject>();
		Assert.Equal(4, hos.Count);
		Assert.Equal(8, hos.Single(h => h.isQuestObject).data.index);
		Assert.Equal(4, hos.Select(h => h.data.index).Distinct().Count());
		foreach (HiddenObject h in hos)
		{
			Assert.Equal(Names[h.data.index], h.text.text);
			Assert.Equal("" + h.data.index, h.sprite.spriteName);
		}
		// Unity's Rect takes x, y, width, height, so the tea cup spans x 783 to 860.
		Assert.Equal(new Rect(783, 38, 77, 97), Ho(8).data.rect);

		QA.COUNT = 1;
		Round(1, 3);
		Assert.Equal("kettle", All<HiddenObject>().Single().text.text);

		QA.COUNT = 15;
		// With no level, the scene still builds level 1 with all nine objects. The quest left over
		// from the previous Round names the quest object.
		ExchangeData.level = null;
		Load("SceneMain");
		Assert.Equal(9, All<HiddenObject>().Count);
		Assert.Equal(ExchangeData.quest.subject, All<HiddenObject>().Single(h => h.isQuestObject).data.index);
	}

	[Fact]
	public void TapInsideARemainingObjectFindsIt()
	{
		Round(1, 1);
		Tap(Ho(4));
		// This point is expected to hit nothing: nine objects less the map gives the eight
		// asserted.
		Tap(700, 300);
		// 1.6 s lets the find play out before the found object is gone.
		Run("wait 1.6");
		Assert.Null(Ho(4));
		Assert.Equal(8, All<HiddenObject>().Count);
	}

	[Fact]
	public void ShelfOpensOnATapAndADragTakesItToTheNearerSide()
	{
		Round(1, 1);
		TopShelf shelf = One<TopShelf>();
		// A tap low on the screen toggles the shelf; two seconds let the slide finish before
		// IsOpened is read.
		Run("tap 512 580", "wait 2");
		Assert.True(shelf.IsOpened());
		Run("tap 512 500", "wait 2");
		Assert.False(shelf.IsOpened());
		// Pulled down 80 of its 168: back up. 100: open; and pulled on down, it stays open.
		Run("drag 512 580 512 500", "wait 2");
		Assert.False(shelf.IsOpened());
		Run("drag 512 580 512 480", "wait 2");
		Assert.True(shelf.IsOpened());
		Run("drag 512 500 512 440", "wait 2");
		Assert.True(shelf.IsOpened());
		// Precision 0 compares after rounding to whole units.
		Assert.Equal(TopShelf.OPENED_Y, shelf.transform.localPosition.y, 0);
	}

	[Fact]
	public void TapAfterPinchAndPanMapsThroughThePanel()
	{
		Round(1, 1);
		// 200 to 600 apart would be zoom 3: clamped to zoom_max 2.
		Run("pinch 512 300 200 600", "wait 0.5");
		Assert.Equal(2, One<DraggablePanel>().transform.localScale.x, 2);
		// At zoom 2, unpanned: field = (screen + (512, 300)) / 2; the kettle's corner (415, 410).
		Tap(415, 410);
		// Screen (318, 520) maps to field ((318 + 512) / 2, (520 + 300) / 2) = (415, 410), the
		// kettle's corner, so this tap finds the kettle. The tap before it used those field
		// numbers as screen numbers.
		Tap(318, 520);
		Run("wait 1.6");
		Assert.Null(Ho(3));
		Assert.NotNull(Ho(4));

		// A held drag moves the field as far as the finger.
		Hold(412, 300, 512, 300);
		// The finger moved 512 − 412 = 100, and the field's local x moved the same 100.
		Assert.Equal(100, One<DraggablePanel>().transform.localPosition.x, 0);
		Release(512, 300);

		// A pan far right is clamped at x 512: field = (screen.x / 2, (screen.y + 300) / 2).
		Run("drag 100 300 1000 300", "wait 1.5");
		Assert.Equal(512, One<DraggablePanel>().transform.localPosition.x, 0);
		// Screen (128, 344) maps to field (64, (344 + 300) / 2) = (64, 322), inside the backpack.
		Tap(128, 344);
		Run("wait 1.6");
		Assert.Null(Ho(7));
		// Nine less the kettle and the backpack.
		Assert.Equal(7, All<HiddenObject>().Count);

		// Zoom-out also brings the pan back, so objects are where they were.
		Run("click ButtonZoomOut", "wait 1.5");
		Assert.Equal(0, One<DraggablePanel>().transform.localPosition.x, 0);
		// With zoom and pan both back at rest, the field centre is also the screen point.
		Tap(Ho(5));
		Run("wait 1.6");
		Assert.Null(Ho(5));

		// The zoom buttons zoom while held, one a second within the zoom range.
		Run("click ButtonZoomInStart", "wait 0.5", "click ButtonZoomFinish", "wait 1");
		// Half a second at one step a second gives 1 + 0.5 = 1.5, compared to one decimal.
		Assert.Equal(1.5, One<DraggablePanel>().transform.localScale.x, 1);
		Run("click ButtonZoomOutStart", "wait 1", "click ButtonZoomFinish", "wait 1");
		// A second of zooming out from 1.5 would pass 1, but the scale stops at 1.
		Assert.Equal(1, One<DraggablePanel>().transform.localScale.x, 2);
	}

	[Fact]
	public void LobbyQuestPlayedToTheEndPaysInTheLobby()
	{
		Lobby();
		// 1.1 s lets the quest card appear. After Play, 2.2 s covers the loading scene and the
		// switch into SceneMain.
		Run("wait 1.1", "click QuestSprite(Clone)", "click ButtonPlay", "wait 2.2");
		Assert.Equal("SceneMain", Host.Scene);
		Quest quest = ExchangeData.quest;
		foreach (HiddenObject h in All<HiddenObject>())
		{
			Tap(h);
		}
		// Every tap must find, and completion must be reported exactly once.
		Assert.Equal(1, Events("LEVEL_COMPLETE"));
		Level level = Game.current.levels[1];
		Assert.Equal(2, level.difficulty);
		// finded is zero-based while subjects start at 1.
		Assert.True(level.finded[quest.subject - 1]);
		Assert.Equal(50, Game.current.player_xp);
		// A new player starts with 100 coins, and the quest bonus is added to that.
		Assert.Equal(100 + quest.bonus, PlayerPrefs.GetInt("current_money", 0));
		// The new experience must already be written to the save file before the scene leaves.
		Assert.Contains("<player_xp>50</player_xp>", File.ReadAllText(Path.Combine(Application.persistentDataPath, "game.xml")));

		// The reward counts up on the scene's money panel before it leaves.
		var shown = Shown(One<PanelMoney>().text, 1.5f);
		// The counter fills the hundreds first (100, 200), then the tens (210), then up to the
		// total.
		Assert.Equal(new[] { "100", "200", "210" }, shown.Take(3));
		Assert.Equal("" + (100 + quest.bonus), shown.Last());

		// Hints do nothing once the round is complete.
		Run("click ButtonHintLights", "click ButtonHintDinamit");
		Assert.Equal(0, Events("HINT_USED"));

		// The game returns to the lobby only after the count has run, within 4.5 s.
		Run("wait 4.5");
		Assert.Equal("SceneMenu", Host.Scene);
		Assert.Equal("50 / 400", One<PanelExperience>().text.text);
		Assert.Equal("" + (100 + quest.bonus), One<PanelMoney>().text.text);
	}

	[Fact]
	public void LightsHintSendsTheFairyToARemainingObject()
	{
		Round(1, 1);
		Run("click ButtonHintLights", "wait 1.2");
		LightsSprite fairy = All<LightsSprite>().Single();
		// The fairy is parented to the object it points at, and that object flashes through a
		// TweenColor.
		HiddenObject ho = fairy.transform.parent.GetComponent<HiddenObject>();
		Assert.NotNull(ho);
		Assert.NotNull(ho.GetComponent<TweenColor>());
		Assert.Equal(ho.transform, Named("Bomb(Clone)").transform.parent);
		Assert.Equal(1, Events("HINT_USED"));
		// The charge start is stored on the wall clock, so a fresh use lies within a few seconds
		// of now.
		Assert.True((DateTime.Now - Game.current.timeHint1).TotalSeconds < 5);

		// Charging now: the next click shows the wait instead.
		Run("click ButtonHintLights");
		Assert.Equal(1, Events("HINT_USED"));
		// "0:5" matches any remaining time from 0:50 to 0:59 just after the use.
		Assert.StartsWith("Available in 0:5", TextOf("Available(Clone)"));
	}

	[Fact]
	public void MagnetPointsAtARemainingObjectAndMovesOnWhenItIsFound()
	{
		Round(1, 1);
		Run("click ButtonHintMagneto", "wait 0.1");
		MagnetoSprite magnet = One<MagnetoSprite>();
		// The magnet stays inactive unless the hint was actually used (see the cooldown test).
		Assert.True(magnet.gameObject.activeSelf);
		HiddenObject first = magnet.target.GetComponent<HiddenObject>();
		Assert.NotNull(first);
		Assert.Equal(1, Events("HINT_USED"));

		Tap(first);
		Run("wait 0.1");
		Assert.NotNull(magnet.target);
		// After the target is found, the magnet moves on to another remaining object rather than
		// keeping the found one.
		Assert.NotEqual(first.transform, magnet.target);
		Assert.NotNull(magnet.target.GetComponent<HiddenObject>());
	}

	[Fact]
	public void BombCountsDownThenFindsEveryRemainingObject()
	{
		Round(1, 1);
		// The lantern is found first, so the bomb has eight objects left to take.
		Tap(Ho(2));
		Run("wait 1.6", "click ButtonHintDinamit", "wait 0.5");
		Assert.NotNull(Named("Timer3(Clone)"));
		Assert.Null(Named("Timer2(Clone)"));
		// No finds while the bomb runs.
		Tap(Ho(4));
		// The find animation adds a TweenScale; its absence shows that the tap was ignored while
		// the timer runs.
		Assert.Null(Ho(4).GetComponent<TweenScale>());
		Run("wait 1");
		Assert.NotNull(Named("Timer2(Clone)"));
		Assert.Null(Named("Timer1(Clone)"));
		Run("wait 1");
		Assert.NotNull(Named("Timer1(Clone)"));
		Assert.Equal(0, Events("LEVEL_COMPLETE"));
		Run("wait 1");
		// Each of the eight remaining objects moves to z −25 and gets its own explosion.
		Assert.Equal(8, All<HiddenObject>().Count(h => h.transform.localPosition.z == -25));
		Assert.Equal(8, Host.Objects.Count(go => go.name == "Explosion(Clone)"));
		Assert.Equal(1, Events("LEVEL_COMPLETE"));
		// Objects taken by the bomb still count as a completed level.
		Assert.Equal(2, Game.current.levels[1].difficulty);
		Run("wait 1.8");
		Assert.Empty(All<HiddenObject>());
	}

	[Fact]
	public void HintsCoolingDownShowTheWait()
	{
		// Creates Game.current before the hint times are set; Round would otherwise start with no
		// saved game to change.
		SaveLoad.Load();
		Game.current.timeHint1 = DateTime.Now.AddSeconds(-50.5);
		Game.current.timeHint2 = DateTime.Now.AddSeconds(-30.5);
		Game.current.timeHint3 = DateTime.Now.AddSeconds(-479.5);
		Round(1, 1);

		Run("click ButtonHintLights");
		// The expected 0:09 fits a 60 s charge: 60 − 50.5 = 9.5 s, truncated to whole seconds.
		Assert.Equal("Available in 0:09", TextOf("Available(Clone)"));
		Run("wait 3.1", "click ButtonHintMagneto");
		// 9:29 fits a 600 s charge 30.5 s in: 569.5 s remain. The waits between clicks leave these
		// wall-clock times unchanged.
		Assert.Equal("Available in 9:29", TextOf("Available(Clone)"));
		// A charging hint does not show the magnet.
		Assert.False(One<MagnetoSprite>().gameObject.activeSelf);
		Run("wait 3.1", "click ButtonHintDinamit");
		Assert.Equal("Available in 2:00", TextOf("Available(Clone)"));
		Assert.Equal(0, Events("HINT_USED"));

		// Within 2 s a click updates the same message; after that it makes a new one.
		Run("wait 1", "click ButtonHintDinamit");
		Assert.Single(All<AvailablePrefab>());
		Run("wait 1.1", "click ButtonHintDinamit");
		// The second click came 2.1 s after the first message, so it makes a new one.
		Assert.Equal(2, All<AvailablePrefab>().Count);
	}

	[Fact]
	public void InfiniteHintsKeepTheHintsReady()
	{
		QA.INFINITE_HINTS = true;
		SaveLoad.Load();
		// Both hints were just used, so without the QA flag they would be charging.
		Game.current.timeHint1 = Game.current.timeHint2 = DateTime.Now;
		Round(1, 1);
		Run("click ButtonHintLights", "wait 0.1", "click ButtonHintLights", "click ButtonHintMagneto");
		Assert.Equal(3, Events("HINT_USED"));
		// No "Available" message is made while hints are infinite.
		Assert.Empty(All<AvailablePrefab>());
	}

	[Fact]
	public void ModeTwoShufflesTheNamesAndModeFiveLightsTheLamp()
	{
		Round(2, 8);
		Assert.Equal("tea cup", Ho(8).text.text);
		Run("wait 1.6");
		// The plain name shows first, and the shuffled text after 1.6 s.
		Assert.Equal("aet puc ", Ho(8).text.text);
		Assert.Null(Named("Lamp"));

		Round(5, 1);
		Assert.Equal("tent", Ho(1).text.text);
		Assert.NotNull(Named("Lamp"));
		Run("pinch 512 300 200 400", "wait 0.5");
		// A pinch from 200 to 400 apart would double the zoom, but in this mode the scale stays 1.
		Assert.Equal(1, One<DraggablePanel>().transform.localScale.x, 2);
		// In the dark only taps near the lamp (the centre) find: the map, not the tent.
		Tap(Ho(1));
		Tap(Ho(4));
		Run("wait 1.6");
		Assert.NotNull(Ho(1));
		Assert.Null(Ho(4));
	}

	[Fact]
	public void DebugSelectShowsNumbersAndTogglesTheCircle()
	{
		// Must be set before Round, since the numbers and the circle are made when the scene
		// builds.
		Constants.DEBUG_SELECT = true;
		Round(1, 1);
		HiddenObject first = Named("HiddenObject(Clone)").GetComponent<HiddenObject>();
		Assert.All(All<HiddenObject>(), h => Assert.Equal(h.data.name, h.number.text));
		Assert.True(first.number.gameObject.activeSelf);
		LineRenderer line = first.GetComponent<LineRenderer>();
		// Each click on the object toggles its LineRenderer circle.
		Run("click HiddenObject(Clone)");
		Assert.True(line.enabled);
		Run("click HiddenObject(Clone)");
		Assert.False(line.enabled);
	}

	[Fact]
	public void CompareTableChoosesTheCollectionByVariant()
	{
		GameObject go = new GameObject("Data");
		// Inactive while the fields are set, so Awake runs only at SetActive(true), with the
		// compare table and collections already in place.
		go.SetActive(false);
		DataController data = go.AddComponent<DataController>();
		data.dataOriginal = tk2dSpriteCollectionData.Create("a", "b");
		data.dataLayer1 = tk2dSpriteCollectionData.Create("a", "b");
		data.dataLayer2 = tk2dSpriteCollectionData.Create("a", "b");
		data.dataLayer3 = tk2dSpriteCollectionData.Create("a", "b", "c");
		// Each line is a sprite name and then one number per variant. Init(1) reads the first
		// number, where 0 means dataOriginal and 1 to 3 mean dataLayer1 to dataLayer3. So "a 0 1
		// 2" gives original, layer 1 and layer 2, and "b 3 3 3" gives layer 3 every time.
		data.assetCompare = new TextAsset { text = "a 0 1 2\nb 3 3 3\n" };
		go.SetActive(true);
		tk2dSprite sprite = new GameObject("Sprite").AddComponent<tk2dSprite>();

		data.Init(1);
		data.SetLayerSprite(sprite, "a");
		Assert.Same(data.dataOriginal, sprite.Collection);
		data.Init(2);
		data.SetLayerSprite(sprite, "a");
		Assert.Same(data.dataLayer1, sprite.Collection);
		data.Init(3);
		data.SetLayerSprite(sprite, "a");
		Assert.Same(data.dataLayer2, sprite.Collection);
		data.SetLayerSprite(sprite, "b");
		Assert.Same(data.dataLayer3, sprite.Collection);
		Assert.True(data.SpriteExists("b"));
		// "c" is in dataLayer3 but not in the table, so existence follows the table.
		Assert.False(data.SpriteExists("c"));

		GameObject dup = new GameObject("Duplicate");
		dup.SetActive(false);
		// The repeated name "a" makes Awake throw ArgumentException, which appears as a printed
		// line rather than a failed test.
		dup.AddComponent<DataController>().assetCompare = new TextAsset { text = "a 0 0 0\na 1 1 1" };
		dup.SetActive(true);
		Assert.Contains(Output, l => l.StartsWith("Exception in DataController.Awake: ArgumentException"));
	}
}
