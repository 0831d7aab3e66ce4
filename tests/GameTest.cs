using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new player: an empty data folder, no objects, the game's static state
/// as at start. Scenes are built as the example builds them and driven with its commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Output = new List<string>();
	readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	static GameTest()
	{
		Scenes.Register();
	}

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
		Directory.CreateDirectory(data);
		Host.Reset();
		Host.Print = Output.Add;
		Game.current = null;
		ExchangeData.quest = null;
		ExchangeData.level = null;
		Loader.SCENE = string.Empty;
		QA.UNLOCK_ALL = QA.INFINITE_HINTS = QA.INFINITE_TIME = false;
		QA.COUNT = 15;
		Constants.DEBUG_SELECT = false;
		Constants.ADS_ENABLED = true;
		SoundManager.soundEnabled = true;
		MusicManager.musicEnabled = true;
		Translate.language = 0;
		Billing.isSupported = false;
		HiddenObjectGame.games.Clear();
	}

	public void Dispose()
	{
		Host.Reset();
		Host.Print = Console.WriteLine;
		Directory.Delete(data, true);
	}

	/// <summary>
	/// Builds the scene and runs its first frame, as the start does.
	/// </summary>
	protected void Load(string scene)
	{
		Host.Load(scene);
		Host.Frame();
	}

	/// <summary>
	/// The start's commands, one a line (wait, tap, drag, pinch, click, key, gui, show).
	/// </summary>
	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Shell.Command(command);
		}
	}

	/// <summary>
	/// The lobby with the welcome and help dialogs closed.
	/// </summary>
	protected GameController Lobby()
	{
		Load("SceneMenu");
		Run("click ButtonWelcomeOk", "click ButtonHelpClose");
		return One<GameController>();
	}

	protected static T One<T>() where T : Component
	{
		return All<T>().Single();
	}

	protected static List<T> All<T>() where T : Component
	{
		return Host.Objects.Select(go => go.GetComponent<T>()).Where(c => c != null).Distinct().ToList();
	}

	protected static GameObject Named(string name, int n = 1)
	{
		return Host.Objects.Where(go => go.name == name && go.activeInHierarchy).Skip(n - 1).FirstOrDefault();
	}

	/// <summary>
	/// The texts the mesh shows over that many seconds of frames, each change once.
	/// </summary>
	protected static List<string> Shown(tk2dTextMesh mesh, float seconds)
	{
		List<string> shown = new List<string> { mesh.text };
		for (float end = Time.time + seconds; Time.time < end;)
		{
			Host.Frame();
			if (shown[shown.Count - 1] != mesh.text)
			{
				shown.Add(mesh.text);
			}
		}
		return shown;
	}

	protected static string TextOf(string name)
	{
		return Named(name).GetComponent<tk2dTextMesh>().text;
	}
}
