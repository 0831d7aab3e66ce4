/*
 * Builds the lobby in code in a single call: camera, services and fade, the background, the tester
 * dialog and slide-out menu, the level grid, quest panels, dialogs, top bar and bottom buttons.
 * Its camera sits at (512, 300) with size 300, so world coordinates equal screen pixels. The
 * GameController is created early; its object is the message target of many buttons, and its
 * fields are filled with the grid, the quest prefab and each dialog as they are built. Two local
 * functions repeat work: MakeDialog gives a dialog its full-screen panel, background and optional
 * title and close button, and Qa makes a self-targeted tester button tied to the tester dialog.
 */
using UnityEngine;
using B = Build;

/// <summary>
/// The lobby scene as the engine loads it from the scene file: the level grid, the quest panels,
/// the top bar, the menu, every dialog and the decorations.
/// </summary>
public static class SceneMenu
{
	public static void Build()
	{
		// NGUI's event source and the drag camera sit on the camera the lobby is seen through
		GameObject camera = B.Camera(512, 300).gameObject;
		camera.AddComponent<UICamera>();

		// Services and singletons
		B.Add<Analitics>("Analitics");
		B.Add<Crittercism>("Crittercism");
		B.Add<InAppPurchases>("InAppPurchases");
		B.Add<DownloadComponent>("DownloadComponent");
		GameObject toastPrefab = Host.Prefab("Toast");
		ToastSprite toastSprite = toastPrefab.AddComponent<ToastSprite>();
		toastSprite.sprite = B.Sprite<tk2dSprite>("Background", toastPrefab.transform, "toast_bg");
		toastSprite.textSprite = B.Text("Text", toastPrefab.transform, "", 0, 0, -1);
		B.Add<Toast>("Toast").prefab = toastPrefab;
		// The same black fade as Scenes.Fader, but centred at (512, 300) because this camera sits
		// there rather than at the origin.
		tk2dSprite fade = B.Sprite<tk2dSprite>("Fade", null, "black", 512, 300, -300);
		fade.scale = new Vector3(10.24f, 6, 1);
		fade.color = Color.black;
		fade.gameObject.AddComponent<DestroyWithAlpha>();

		// Background and decorations, behind the grid
		GameObject back = B.Obj("Background", null, 512, 300, 100);
		back.AddComponent<AntiscaleIPhone>();
		B.Sprite<tk2dSprite>("Image", back.transform, "menu_bg").gameObject.AddComponent<Antiscale>().isTk2dSprite = true;
		B.Sprite<tk2dSprite>("Cloud", back.transform, "cloud", 0, 0, -10).gameObject.AddComponent<MenuAnimeObject>();
		InfiniteRotation sun = B.Sprite<tk2dSprite>("Sun", back.transform, "sun", -400, 220, -5).gameObject.AddComponent<InfiniteRotation>();
		B.Sprite<tk2dSprite>("Flower", back.transform, "flower", 420, -250, -5).gameObject.AddComponent<SixternSprite>();
		B.Add<AntiscalePosition>("Side", back.transform, 480, 0, -5).positionX = 480;
		GameObject butterfly = B.Sprite<tk2dSprite>("Butterfly", back.transform, "butterfly", -420, -230, -6).gameObject;
		butterfly.SetActive(false);
		Activator activator = B.Add<Activator>("Activator", back.transform);
		activator.time = 3;
		activator.toDo = new GameObject[] { butterfly };
		// Each switch carries a UICheckbox: the sun switch targets the sun's InfiniteRotation
		// component, the butterfly switch the butterfly object itself.
		UICheckboxControlledComponent sunSwitch = B.Add<UICheckboxControlledComponent>("SunSwitch", back.transform);
		sunSwitch.target = sun;
		sunSwitch.gameObject.AddComponent<UICheckbox>();
		UICheckboxControlledObject butterflySwitch = B.Add<UICheckboxControlledObject>("ButterflySwitch", back.transform);
		butterflySwitch.target = butterfly;
		butterflySwitch.gameObject.AddComponent<UICheckbox>();
		// The drag area: the top bar's middle, clear of the level grid and the quest panels
		UIDragCamera dragArea = B.Add<UIDragCamera>("DragArea", back.transform, 0, 260);
		// Traced: the parent sits at world (512, 300), so the area's centre is (512, 560) and its
		// 240 by 80 collider spans x 392 to 632 and y 520 to 600, the screen's top strip.
		B.Collider(dragArea.gameObject, 240, 80);
		// The UIDraggableCamera goes on the camera object and is handed to the drag area.
		dragArea.draggableCamera = camera.AddComponent<UIDraggableCamera>();

		GameController controller = B.Add<GameController>("GameController");
		GameObject control = controller.gameObject;

		// The tester dialog
		ControllerCommonDialog tester = MakeDialog<ControllerCommonDialog>("DialogTester", "Tester", null, -250);
		// Qa reads tester, so it can only be called once tester is assigned; each button is
		// pointed at its own object after creation so its handler message goes to the QAText on
		// it.
		QAText Qa(string name, Transform parent, string handler, string label, float x, float y)
		{
			tk2dButton button = B.Button(name, parent, null, handler, x, y, -2);
			button.targetObject = button.gameObject;
			QAText qa = button.gameObject.AddComponent<QAText>();
			qa.text = B.Text("Text", button.transform, label, 0, 0, -1);
			qa.dialog = tester;
			return qa;
		}
		Transform testerPanel = tester.dialog.transform;
		// The rows step down by 50 from y 150 to -150; each sets one flag on its QAText, and the
		// close row sets none.
		Qa("ButtonQALevels", testerPanel, "CheckLevels", "", 0, 150).levels = true;
		Qa("ButtonQAHints", testerPanel, "CheckHints", "", 0, 100).hints = true;
		Qa("ButtonQATime", testerPanel, "CheckTime", "", 0, 50).time = true;
		Qa("ButtonQAObjects", testerPanel, "CheckObjects", "", 0, 0).objects = true;
		Qa("ButtonQARateMe", testerPanel, "ResetRateMe", "Reset Rate Me", 0, -50).rate_me = true;
		Qa("ButtonQAResetHints", testerPanel, "ResetHints", "Reset Hints", 0, -100).reset_hints = true;
		Qa("ButtonQAClose", testerPanel, "OnClose", "Close", 0, -150);
		// The closer lives on its own object: the tester's corner button sends it OnCloseClick and
		// the menu's ButtonTester sends it OnOpenClick.
		DialogCloser closer = B.Add<DialogCloser>("DialogCloser");
		closer.dialog = tester;
		B.Button("ButtonTesterClose", testerPanel, closer.gameObject, "OnCloseClick", 280, 180, -2);

		// The slide-out menu, before the tiles: its ButtonQADebug loads the tester flags (the tester dialog's own
		// buttons wake only when it opens)
		ButtonMenu menu = B.Add<ButtonMenu>("Menu", null, 960, 540, -30);
		// The menu button messages the menu's own object, which also holds the closed sprite 60
		// below and the opened group.
		B.Button("ButtonMenu", menu.transform, menu.gameObject, "OnMenuClick", 0, 0, -1);
		menu.menuClosed = B.Sprite<tk2dSprite>("MenuClosed", menu.transform, "menu_closed", 0, -60, -1).gameObject;
		menu.menuOpened = B.Obj("MenuOpened", menu.transform, -40, -150, -1);
		Transform opened = menu.menuOpened.transform;
		// Options goes to the controller, and its TouchableButton gets a pressOffset of 3 down.
		B.Button("ButtonOptions", opened, control, "OnClickOptions", 0, 60).gameObject.AddComponent<TouchableButton>().pressOffset = new Vector3(0, -3, 0);
		// Music and sound are built with no target and pointed at their own objects, so OnClick
		// and OnCheckSound go to the ButtonMusic and ButtonSound components; each has an icon and
		// a disabled icon one unit in front.
		ButtonMusic music = B.Button("ButtonMusic", opened, null, "OnClick", 0, 0).gameObject.AddComponent<ButtonMusic>();
		music.GetComponent<tk2dButton>().targetObject = music.gameObject;
		music.icon = B.Sprite<tk2dSprite>("Icon", music.transform, "music");
		music.disabledIcon = B.Sprite<tk2dSprite>("Disabled", music.transform, "music_off", 0, 0, -1).gameObject;
		ButtonSound sound = B.Button("ButtonSound", opened, null, "OnCheckSound", 0, -60).gameObject.AddComponent<ButtonSound>();
		sound.GetComponent<tk2dButton>().targetObject = sound.gameObject;
		sound.icon = B.Sprite<tk2dSprite>("Icon", sound.transform, "sound");
		sound.disabledIcon = B.Sprite<tk2dSprite>("Disabled", sound.transform, "sound_off", 0, 0, -1).gameObject;
		B.Button("ButtonTester", opened, closer.gameObject, "OnOpenClick", 0, -120);
		Qa("ButtonQADebug", opened, "ClickDebug", "Debug", 0, -180);

		// The level grid: content at x 0 under a parent at the screen centre
		GameObject levelPrefab = Host.Prefab("LevelSprite");
		LevelSprite level = levelPrefab.AddComponent<LevelSprite>();
		level.background = B.Sprite<tk2dSprite>("Background", levelPrefab.transform, "level_bg", 0, 0, 1);
		// A null sprite name skips SetSprite, so the icon has only its 135 by 86 tiled dimensions
		// here.
		level.levelIconSprite = B.Sprite<tk2dTiledSprite>("Icon", levelPrefab.transform, null);
		level.levelIconSprite.dimensions = new Vector2(135, 86);
		level.levelNameTextSprite = B.Text("Name", levelPrefab.transform, "", 0, -35, -1);
		// Two corners at (-55, 30) and (55, 30) each hold a mode sprite starting as mode1.
		level.cornerLeft = B.Obj("CornerLeft", levelPrefab.transform, -55, 30, -1);
		level.modeLeftSprite = B.Sprite<tk2dSprite>("Mode", level.cornerLeft.transform, "mode1");
		level.cornerRight = B.Obj("CornerRight", levelPrefab.transform, 55, 30, -1);
		level.modeRightSprite = B.Sprite<tk2dSprite>("Mode", level.cornerRight.transform, "mode1");
		level.arrow = B.Sprite<tk2dSprite>("Arrow", levelPrefab.transform, "arrow", 0, 50, -2).gameObject;
		level.arrow.SetActive(false);
		WidgetHorizontalScrollView grid = B.Add<WidgetHorizontalScrollView>("LevelContainer", B.Obj("Levels", null, 512, 300).transform);
		grid.levelSpritePrefab = levelPrefab;
		grid.controller = controller;
		// Traced: the collider centre is world (512, 255), so 760 by 520 spans x 132 to 892 and y
		// -5 to 515, leaving the quest panels at x 70 and 954 and the drag strip above 520 outside
		// it.
		B.Collider(grid.gameObject, 760, 520).center = new Vector3(0, -45, 0);
		controller.levelContainer = grid;

		// Quest panels and the quest card
		controller.questPanelLeft = B.Obj("QuestPanelLeft", null, 70, 300, -5).transform;
		controller.questPanelRight = B.Obj("QuestPanelRight", null, 954, 300, -5).transform;
		GameObject questPrefab = Host.Prefab("QuestSprite");
		QuestSprite quest = questPrefab.AddComponent<QuestSprite>();
		quest.face = B.Sprite<tk2dSprite>("Face", questPrefab.transform, "1");
		quest.face.scale = new Vector3(0.4f, 0.4f, 1);
		quest.textPrize = B.Text("Prize", questPrefab.transform, "", 0, -35, -1);
		quest.progressor = B.Add<Progressor>("Progressor", questPrefab.transform, 0, -45, -1);
		quest.progressor.Max = 100;
		quest.progressor.progressor = B.Sprite<tk2dTiledSprite>("Bar", quest.progressor.transform, "progress");
		quest.progressor.progressor.dimensions = new Vector2(100, 10);
		quest.arrowLeft = B.Sprite<tk2dSprite>("ArrowLeft", questPrefab.transform, "arrow_left", -60, 0, -1).gameObject;
		quest.arrowRight = B.Sprite<tk2dSprite>("ArrowRight", questPrefab.transform, "arrow_right", 60, 0, -1).gameObject;
		controller.questSpritePrefab = questPrefab;

		// Dialogs: the component's object holds a panel that Dialog.Awake hides
		T MakeDialog<T>(string name, string title, string close, float z = -150) where T : Dialog
		{
			T d = B.Add<T>(name, null, 512, 300, z);
			d.dialog = B.Obj("Panel", d.transform);
			B.Collider(d.dialog, 1024, 600);
			// The background at z 5 sits behind the title and texts at -1 and the buttons at -2.
			B.Sprite<tk2dSprite>("Background", d.dialog.transform, "dialog_bg", 0, 0, 5);
			if (title != null)
			{
				B.Text("Title", d.dialog.transform, title, 0, 180, -1);
			}
			if (close != null)
			{
				// The close button sits top right and sends OnClickClose to the dialog's own
				// object.
				B.Button(close, d.dialog.transform, d.gameObject, "OnClickClose", 280, 180, -2);
			}
			return d;
		}

		Dialog welcome = MakeDialog<Dialog>("DialogWelcome", "Welcome!", null);
		// Welcome has no close button; its only button sends OnCloseWelcome to the controller.
		B.Button("ButtonWelcomeOk", welcome.dialog.transform, control, "OnCloseWelcome", 0, -150, -2);
		controller.dialogWelcome = welcome;

		Dialog help = MakeDialog<Dialog>("DialogMainHelp", "How to play", "ButtonHelpClose");
		WidgetVerticalScrollView helpScroll = B.Add<WidgetVerticalScrollView>("HelpScroll", help.dialog.transform, 0, 0, -1);
		helpScroll.content = helpScroll.transform;
		helpScroll.target = B.Text("HelpText", helpScroll.transform, "Take quests, find the hidden objects, collect all items.").gameObject;
		helpScroll.minY = 0;
		helpScroll.maxY = 200;
		controller.dialogMainHelp = help;

		Dialog exit = MakeDialog<Dialog>("DialogExit", "Exit the game?", null);
		// Yes goes to the controller; No sends the dialog the same OnClickClose a close button
		// would.
		B.Button("ButtonExitYes", exit.dialog.transform, control, "OnClickExit", -100, -150, -2);
		B.Button("ButtonExitNo", exit.dialog.transform, exit.gameObject, "OnClickClose", 100, -150, -2);
		controller.dialogExit = exit;

		DialogOptions options = MakeDialog<DialogOptions>("DialogOptions", "Options", "ButtonOptionsClose");
		options.textVersion = B.Text("Version", options.dialog.transform, "", 0, 100, -1);
		// Options is kept as dialogConform1: its reset button sends OnClickConform1Ok to the
		// controller, and the reset dialog below, dialogConform2, has a Yes button sending
		// OnClickConform2Ok.
		B.Button("ButtonReset", options.dialog.transform, control, "OnClickConform1Ok", 0, 0, -2);
		B.Button("ButtonFeedback", options.dialog.transform, control, "OnClickFeedback", 0, -100, -2);
		controller.dialogConform1 = options;

		Dialog reset = MakeDialog<Dialog>("DialogReset", "Reset all progress?", null);
		B.Button("ButtonResetYes", reset.dialog.transform, control, "OnClickConform2Ok", -100, -150, -2);
		B.Button("ButtonResetNo", reset.dialog.transform, reset.gameObject, "OnClickClose", 100, -150, -2);
		controller.dialogConform2 = reset;

		DialogLevelDetails details = MakeDialog<DialogLevelDetails>("DialogLevelDetails", null, "ButtonDetailsClose");
		details.textName = B.Text("Name", details.dialog.transform, "", 0, 100, -1);
		details.textFound = B.Text("Found", details.dialog.transform, "", 0, 0, -1);
		details.textMode = B.Text("Mode", details.dialog.transform, "", 0, -100, -1);
		// A null title skips the title text; Play's label is a text child of its button.
		details.buttonPlay = B.Button("ButtonDetailsPlay", details.dialog.transform, details.gameObject, "OnClickPlay", 0, -180, -2).gameObject;
		B.Text("Text", details.buttonPlay.transform, "Play", 0, 0, -1);
		controller.levelDetailDialog = details;

		DialogQuestDetails questDetails = MakeDialog<DialogQuestDetails>("DialogQuestDetails", "Quest", null);
		questDetails.textQuest = B.Text("Quest", questDetails.dialog.transform, "", 0, 80, -1);
		questDetails.textBonus = B.Text("Bonus", questDetails.dialog.transform, "", 0, -20, -1);
		// Accept, Play and Refuse sit at x -200, 0 and 200 and all message the dialog itself.
		B.Button("ButtonAccept", questDetails.dialog.transform, questDetails.gameObject, "OnClickAccept", -200, -150, -2);
		B.Button("ButtonPlay", questDetails.dialog.transform, questDetails.gameObject, "OnClickPlay", 0, -150, -2);
		B.Button("ButtonRefuse", questDetails.dialog.transform, questDetails.gameObject, "OnClickRefuse", 200, -150, -2);
		controller.questDetailDialog = questDetails;

		DialogLevelError error = MakeDialog<DialogLevelError>("DialogLevelError", "Locked", "ButtonErrorClose");
		error.text = B.Text("Text", error.dialog.transform, "", 0, 0, -1);
		controller.dialogLevelError = error;

		DialogLevelUp levelUp = MakeDialog<DialogLevelUp>("DialogLevelUp", "Level up!", "ButtonLevelUpClose");
		levelUp.text = B.Text("Text", levelUp.dialog.transform, "", 0, 0, -1);
		levelUp.controller = controller;
		controller.dialogLevelUp = levelUp;

		// Collections: a second grid whose tiles open the bag, in front of the level grid
		Dialog collections = MakeDialog<Dialog>("DialogCollections", "Collections", "ButtonCollectionsClose", -100);
		GameObject boxPrefab = Host.Prefab("LevelSpriteBox");
		LevelSpriteBox box = boxPrefab.AddComponent<LevelSpriteBox>();
		// Box tiles mirror the level tiles: a border, a 135 by 86 tiled icon, a name at y -35, and
		// a star panel at y 30 whose tiled stars start at width 0.
		box.border = B.Sprite<tk2dSprite>("Border", boxPrefab.transform, "box_border", 0, 0, 1);
		box.icon = B.Sprite<tk2dTiledSprite>("Icon", boxPrefab.transform, null);
		box.icon.dimensions = new Vector2(135, 86);
		box.levelName = B.Text("Name", boxPrefab.transform, "", 0, -35, -1);
		box.starPanel = B.Obj("StarPanel", boxPrefab.transform, 0, 30, -1);
		box.stars = B.Sprite<tk2dTiledSprite>("Stars", box.starPanel.transform, "star");
		box.stars.dimensions = new Vector2(0, 20);
		WidgetHorizontalScrollViewBox boxGrid = B.Add<WidgetHorizontalScrollViewBox>("BoxContainer", collections.dialog.transform);
		boxGrid.levelSpritePrefab = boxPrefab;
		B.Collider(boxGrid.gameObject, 760, 520).center = new Vector3(0, -45, 0);
		controller.dialogCollections = collections;

		DialogBag bag = MakeDialog<DialogBag>("DialogBag", null, "ButtonBagClose", -200);
		WidgetCollection items = B.Add<WidgetCollection>("Collection", bag.dialog.transform, 0, 0, -1);
		items.title = B.Text("Title", items.transform, "", 0, 180, -1);
		items.images = new tk2dSprite[9];
		for (int i = 0; i < 9; i++)
		{
			// Items fill a 3 by 3 grid 120 apart using integer division: i 0 is (-120, 120), i 5
			// is (120, 0), i 8 is (120, -120).
			items.images[i] = B.Sprite<tk2dSprite>("Item" + (i + 1), items.transform, null, (i % 3 - 1) * 120, (1 - i / 3) * 120, -1);
		}
		bag.collection = items;
		boxGrid.dialogBag = bag;
		controller.dialogBag = bag;

		// Top bar
		PanelExperience experience = B.Add<PanelExperience>("PanelExperience", null, 300, 570, -20);
		experience.text = B.Text("Text", experience.transform, "", 0, 0, -1);
		experience.textLevel = B.Text("Level", experience.transform, "", -120, 0, -1);
		experience.progressor = B.Sprite<tk2dClippedSprite>("Progress", experience.transform, "xp_bar");
		experience.levelUpDialog = levelUp;
		// B.Money places this at (720, 570); SceneMain's (208, 270) under its origin camera is the
		// same screen point.
		B.Money(720, 570);
		PanelMoneyShow moneyShow = B.Add<PanelMoneyShow>("PanelMoneyShow", null, 860, 570, -20);
		moneyShow.text = B.Text("Text", moneyShow.transform, "", 0, 0, -1);
		PanelEnergyShow energy = B.Add<PanelEnergyShow>("PanelEnergyShow", null, 560, 570, -20);
		energy.text = B.Text("Text", energy.transform, "", 0, 0, -1);

		// The bottom buttons

		ImageButton collectionsButton = B.Button("ButtonCollections", null, control, "OnClickCollections", 50, 560, -20).gameObject.AddComponent<ImageButton>();
		collectionsButton.icon = B.Sprite<tk2dSprite>("Icon", collectionsButton.transform, "collections", 0, 0, -1);
		collectionsButton.defaultImage = "collections";
		collectionsButton.pressedImage = "collections_pressed";
		MoreGamesButton more = B.Button("MoreGamesButton", null, null, "OnClick", 50, 40, -20).gameObject.AddComponent<MoreGamesButton>();
		more.GetComponent<tk2dButton>().targetObject = more.gameObject;
		ButtonAnimeSprite blink = more.gameObject.AddComponent<ButtonAnimeSprite>();
		blink.anime1 = B.Sprite<tk2dSprite>("Sparkle1", more.transform, "sparkle", -30, 20, -1).gameObject;
		blink.anime2 = B.Sprite<tk2dSprite>("Sparkle2", more.transform, "sparkle", 30, -20, -1).gameObject;
		// Lock modes and challenge mode sit at x 930 and 990, each built with no target, pointed
		// at itself and given an off and an on icon.
		ButtonLockModes lockModes = B.Button("ButtonLockModes", null, null, "OnClick", 930, 40, -20).gameObject.AddComponent<ButtonLockModes>();
		lockModes.GetComponent<tk2dButton>().targetObject = lockModes.gameObject;
		lockModes.iconOff = B.Sprite<tk2dSprite>("IconOff", lockModes.transform, "lock_off", 0, 0, -1).gameObject;
		lockModes.iconOn = B.Sprite<tk2dSprite>("IconOn", lockModes.transform, "lock_on", 0, 0, -1).gameObject;
		ButtonChallengeMode challenge = B.Button("ButtonChallengeMode", null, null, "OnClick", 990, 40, -20).gameObject.AddComponent<ButtonChallengeMode>();
		challenge.GetComponent<tk2dButton>().targetObject = challenge.gameObject;
		challenge.iconOff = B.Sprite<tk2dSprite>("IconOff", challenge.transform, "challenge_off", 0, 0, -1).gameObject;
		challenge.iconOn = B.Sprite<tk2dSprite>("IconOn", challenge.transform, "challenge_on", 0, 0, -1).gameObject;
	}
}
