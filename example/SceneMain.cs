/*
 * Builds the game scene in code and wires each component's fields to the objects it needs. Build
 * first makes sure ExchangeData holds a round, then uses its level number to load the map and text
 * resources. The controller is built before the field and the hint buttons, which take it as
 * message target or as a field. The private helpers create prefabs through Host.Prefab, add their
 * components and return them for Build to store.
 */
using UnityEngine;
using B = Build;

/// <summary>
/// The game scene: the field (DraggablePanel) with the round's hidden objects, the three hint
/// buttons and their prefabs, the money panel. Camera at the origin, so world = screen - (512, 300) and at zoom 1
/// field coordinates are screen pixels.
/// </summary>
public static class SceneMain
{
	public static void Build()
	{
		// Without a round in ExchangeData the levelNo read below would dereference null, so
		// DefaultRound sets one first.
		if (ExchangeData.level == null)
		{
			DefaultRound();
		}
		// The level number names both resources: for level 1 they are MAPS/1 and TEXTS/1.
		int n = ExchangeData.level.levelNo;

		B.Camera(0, 0);

		ControllerGame controller = B.Add<ControllerGame>("ControllerGame");

		DataController data = B.Add<DataController>("DataController");
		string[] ids = { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
		data.dataLayer1 = tk2dSpriteCollectionData.Create(ids);
		data.dataLayer2 = tk2dSpriteCollectionData.Create(ids);
		data.dataLayer3 = tk2dSpriteCollectionData.Create(ids);
		data.dataOriginal = tk2dSpriteCollectionData.Create(ids);
		data.dataBackground = tk2dSpriteCollectionData.Create("background");
		// The as cast yields null rather than throwing when the resource is missing or is not a
		// TextAsset.
		data.assetMaps1 = Resources.Load("MAPS/" + n) as TextAsset;
		data.assetTexts = Resources.Load("TEXTS/" + n) as TextAsset;

		DraggablePanel panel = B.Add<DraggablePanel>("Field");
		// The collider and panel.size both span 1024 by 600, the whole screen at zoom 1 with the
		// camera at the origin.
		B.Collider(panel.gameObject, 1024, 600);
		panel.size = new Vector2(1024, 600);
		panel.zoom_min = 1;
		panel.zoom_max = 2;
		panel.zoom_on_start = 1;
		panel.targetObject = controller.gameObject;
		panel.messageName = "OnFieldClick";

		// The magnet's parent has its origin at the field's top left corner.
		Transform magnetoParent = B.Obj("MagnetoParent", panel.transform, -512, 300).transform;
		// The local (512, -300) cancels the parent's (-512, 300), so the magnet starts at the
		// field's origin, the screen centre; it is built inactive and shared by the field and the
		// magnet hint button.
		MagnetoSprite magneto = B.Sprite<tk2dSprite>("Magneto", magnetoParent, "magneto", 512, -300, -55).gameObject.AddComponent<MagnetoSprite>();
		magneto.center = B.Obj("Center", magneto.transform).transform;
		magneto.magnetoCenter = B.Obj("MagnetoCenter", magneto.transform).transform;
		magneto.gameObject.SetActive(false);
		panel.magneto = magneto;

		controller.dataController = data;
		controller.panel = panel;
		controller.objectsParent = panel.transform;
		// A null sprite name skips SetSprite, leaving the background without an image here; z 10
		// puts it behind the lamp at -40 as seen from the camera at z -500.
		controller.background = B.Sprite<tk2dSprite>("Background", panel.transform, null, 0, 0, 10);
		controller.lights = B.Sprite<tk2dSprite>("Lamp", panel.transform, "lamp", 0, 0, -40).transform;
		controller.hiddenObjectPrefab = HiddenObjectPrefab();

		Transform messages = B.Obj("Messages", null, 0, 0, -70).transform;
		GameObject available = Host.Prefab("Available");
		available.AddComponent<AvailablePrefab>();
		available.AddComponent<tk2dTextMesh>();

		ButtonHintLights lights = HintButton<ButtonHintLights>("ButtonHintLights", -60);
		lights.messageParent = messages;
		lights.availablePrefab = available;
		lights.lightsPrefab = Host.Prefab("Lights");
		// The tk2dSprite added inside this expression becomes LightsSprite's sprite, and the next
		// line looks up that same component to set its image.
		lights.lightsPrefab.AddComponent<LightsSprite>().sprite = lights.lightsPrefab.AddComponent<tk2dSprite>();
		lights.lightsPrefab.GetComponent<tk2dSprite>().SetSprite("lights");
		lights.bombPrefab = SpritePrefab("Bomb", "bomb");
		lights.parent = lights.transform;
		lights.gameParent = panel.transform;
		lights.controller = controller;
		lights.clipped = Clip(lights.transform);

		// Hint buttons stand 100 apart on the right edge: world y -60, -160 and -260 are screen y
		// 240, 140 and 40.
		ButtonHintMagneto magnet = HintButton<ButtonHintMagneto>("ButtonHintMagneto", -160);
		magnet.messageParent = messages;
		magnet.availablePrefab = available;
		magnet.magneto = magneto;
		magnet.controller = controller;
		magnet.clipped = Clip(magnet.transform);

		ButtonHintDinamit dinamit = HintButton<ButtonHintDinamit>("ButtonHintDinamit", -260);
		dinamit.messageParent = messages;
		dinamit.availablePrefab = available;
		dinamit.controller = controller;
		dinamit.explosionPrefab = SpritePrefab("Explosion", "explosion");
		dinamit.timerParent = B.Obj("Timers", null, 0, 0, -60).transform;
		dinamit.timer1 = TimerPrefab("1");
		dinamit.timer2 = TimerPrefab("2");
		dinamit.timer3 = TimerPrefab("3");
		dinamit.clipped = Clip(dinamit.transform);

		// The zoom buttons form a column at world x -460, screen x 52, and each sends its message
		// to the field's object; their screen y runs 560, 500, 440 and 380.
		B.Button("ButtonZoomOut", null, panel.gameObject, "ZoomOut", -460, 260, -50);
		B.Button("ButtonZoomInStart", null, panel.gameObject, "ZoomInStart", -460, 200, -50);
		B.Button("ButtonZoomOutStart", null, panel.gameObject, "ZoomOutStart", -460, 140, -50);
		B.Button("ButtonZoomFinish", null, panel.gameObject, "ZoomFinish", -460, 80, -50);

		HintSprite hint = B.Add<HintSprite>("Hint", null, 0, 0, -30);
		hint.stars = new Transform[12];
		hint.starsSmall = new Transform[12];
		for (int i = 0; i < 12; i++)
		{
			hint.stars[i] = B.Obj("Star" + (i + 1), hint.transform, 0, 0, 10).transform;
			hint.starsSmall[i] = B.Obj("StarSmall" + (i + 1), hint.transform, 0, 0, 10).transform;
		}

		GameObject glass = B.Sprite<tk2dSprite>("Glass", null, "glass", 0, 0, -35).gameObject;
		glass.AddComponent<GlassSprite>();
		// The tween runs from one screen height below (y -600) up to the centre, and is left
		// disabled so it does not start with the scene.
		TweenPosition glassTween = glass.AddComponent<TweenPosition>();
		glassTween.from = new Vector3(0, -600, -35);
		glassTween.to = new Vector3(0, 0, -35);
		glassTween.enabled = false;

		// The shelf hangs from the top: closed, only its lower 50 pixels show. It raycasts 100
		// units from the camera (z -500).
		Transform top = B.Obj("TopAnchor", null, 0, -750).transform;
		GameObject shelf = B.Sprite<tk2dSprite>("TopShelf", top, "shelf", 0, TopShelf.CLOSED_Y, -450).gameObject;
		B.Collider(shelf, 1024, 200);
		shelf.AddComponent<TopShelf>();

		// The round's reward counts up here, where the lobby shows its money
		B.Money(208, 270);
		B.Add<EffectCreator>("EffectCreator");
		Scenes.Fader();
	}

	/// <summary>
	/// A round for the scene started directly: level 1, mode 1, with a quest for it.
	/// </summary>
	static void DefaultRound()
	{
		LevelData level = new LevelData();
		level.levelNo = 1;
		level.mode = 1;
		level.index = 1;
		level.rewards = GeneratorExp.GetLevelExp(1, 1);
		Quest quest = new Quest();
		quest.level = 1;
		quest.mode = 1;
		quest.bonus = GeneratorExp.GetQuestBonus(quest);
		level.side = quest.side;
		ExchangeData.level = level;
		ExchangeData.quest = quest;
	}

	static GameObject HiddenObjectPrefab()
	{
		GameObject prefab = Host.Prefab("HiddenObject");
		HiddenObject ho = prefab.AddComponent<HiddenObject>();
		ho.sprite = prefab.AddComponent<tk2dSprite>();
		ho.text = B.Text("Text", prefab.transform, "", 0, -40, -1);
		ho.number = B.Text("Number", prefab.transform, "", 0, 0, -2);
		ho.number.gameObject.SetActive(false);
		prefab.AddComponent<LineRenderer>().enabled = false;
		return prefab;
	}

	/// <summary>
	/// A hint button on the right edge whose click is its own OnClick.
	/// </summary>
	static T HintButton<T>(string name, float y) where T : Component
	{
		// The button is created without a target and pointed at its own object afterwards, since
		// that object exists only once created; its sprite takes the button's name, such as
		// ButtonHintLights.
		tk2dButton button = B.Button(name, null, null, "OnClick", 460, y, -50);
		button.targetObject = button.gameObject;
		button.gameObject.AddComponent<tk2dSprite>().SetSprite(name);
		return button.gameObject.AddComponent<T>();
	}

	static tk2dClippedSprite Clip(Transform button)
	{
		return B.Sprite<tk2dClippedSprite>("Charge", button, "charge", 0, 0, -1);
	}

	static GameObject SpritePrefab(string name, string sprite)
	{
		GameObject prefab = Host.Prefab(name);
		prefab.AddComponent<tk2dSprite>().SetSprite(sprite);
		return prefab;
	}

	/// <summary>
	/// For "2" this makes a prefab named Timer2 whose text reads 2.
	/// </summary>
	static GameObject TimerPrefab(string text)
	{
		GameObject prefab = Host.Prefab("Timer" + text);
		prefab.AddComponent<BombTimer>();
		prefab.AddComponent<tk2dTextMesh>().text = text;
		return prefab;
	}
}
