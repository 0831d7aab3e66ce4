/*
 * Maps each scene name to a builder so the host can build a scene by name; the reset and tool
 * scenes are a single component each. Fader is shared by the loading scene and SceneMain.
 */
using UnityEngine;

/// <summary>
/// Registers every scene with the host, and builds the small ones: loading, reset, test and the
/// generator tools.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// These are the names Program and the shell accept, SceneMenu being the default.
		Host.Register("SceneMenu", SceneMenu.Build);
		Host.Register("SceneLoading", BuildLoading);
		Host.Register("SceneMain", SceneMain.Build);
		Host.Register("SceneReset", () => Build.Add<ResetAll>("ResetAll"));
		Host.Register("SceneTest", BuildTest);
		Host.Register("LevelGenerator", () => Build.Add<LevelGenerator>("LevelGenerator"));
		Host.Register("LevelGeneratorU", () => Build.Add<LevelGeneratorU>("LevelGeneratorU"));
		Host.Register("TextConverter", () => Build.Add<TextConverter>("TextConverter"));
	}

	/// <summary>
	/// The full-screen fade that DestroyWithAlpha tweens.
	/// </summary>
	public static DestroyWithAlpha Fader()
	{
		// Centred at (0, 0) for scenes whose camera sits at the origin, as loading and SceneMain
		// use; the lobby builds its own fade at (512, 300).
		tk2dSprite fade = Build.Sprite<tk2dSprite>("Fade", null, "black", 0, 0, -300);
		fade.scale = new Vector3(10.24f, 6, 1);
		fade.color = Color.black;
		return fade.gameObject.AddComponent<DestroyWithAlpha>();
	}

	static void BuildLoading()
	{
		Build.Camera(0, 0);
		Build.Add<Loader>("Loader");
		Fader();
	}

	static void BuildTest()
	{
		GameObject test = Build.Add<SceneTest>("SceneTest").gameObject;
		// Forward and back both message the SceneTest object; ButtonTest, below, is pointed at its
		// own object after creation.
		Build.Button("ButtonForward", test.transform, test, "OnClickForward");
		Build.Button("ButtonBack", test.transform, test, "OnClickBack");

		tk2dButton button = Build.Button("ButtonTest", null, null, "OnClick", 0, 100);
		button.targetObject = button.gameObject;
		button.gameObject.AddComponent<ButtonTest>();
		button.gameObject.AddComponent<tk2dSprite>().SetSprite("button");
		Build.Button("ButtonClick2", button.transform, button.gameObject, "Click2");

		Build.Add<TestCoroutine>("TestCoroutine");

		GameObject mail = Build.Add<TestMail>("TestMail").gameObject;
		// Six buttons, ButtonMail1 to ButtonMail6, send Test1 to Test6 to the TestMail object.
		for (int i = 1; i <= 6; i++)
		{
			Build.Button("ButtonMail" + i, mail.transform, mail, "Test" + i);
		}

		Build.Add<Crashes>("Crashes");
		tk2dSpriteCollectionData wonderland = tk2dSpriteCollectionData.Create("wonderland_1");
		Build.Add<TextureLoader>("TextureLoader").data = wonderland;
		tk2dSprite sprite = Build.Add<tk2dSprite>("TextureLoaderSprite");
		sprite.SetSprite(wonderland, "wonderland_1");
		sprite.gameObject.AddComponent<TextureLoaderSprite>();
	}
}
