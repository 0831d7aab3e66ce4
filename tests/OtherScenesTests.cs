/*
 * Tests for the scenes outside the lobby: the loading screen, reset, background icon download, the
 * test scene's buttons and coroutine, the text converter's crash report and the texture loader.
 * Each test loads a scene, moves time on with Run("wait ...") or Frames, then checks Host.Scene,
 * files under the persistent data path, Output lines or GUI labels. Files under persistentDataPath
 * serve as both download sources and download targets.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherScenesTests : GameTest
{
	static string DataFile(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	/// <summary>
	/// Moves the host on n frames one at a time. The download tests rely on one try per frame, so n
	/// counts tries rather than seconds.
	/// </summary>
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Host.Frame();
		}
	}

	[Fact]
	public void LoadingGoesOnToTheNextSceneAfterOneSecond()
	{
		Loader.SCENE = "SceneTest";
		Load("SceneLoading");
		// The 0.9 and 0.2 waits bracket one second: after 0.9 s the loading scene is still up, and
		// after 1.1 s it has handed over to Loader.SCENE.
		Run("wait 0.9");
		Assert.Equal("SceneLoading", Host.Scene);
		Run("wait 0.2");
		Assert.Equal("SceneTest", Host.Scene);
	}

	[Fact]
	public void ResetClearsTheSaveAndOpensTheLobbyAsNew()
	{
		// A saved xp of 70 and a set welcome flag give the reset something to clear. A null
		// Game.current makes the menu build its game state again, so an xp of 0 and a visible
		// welcome dialog show that both were cleared.
		SaveLoad.Load();
		Game.current.player_xp = 70;
		SaveLoad.Save();
		PlayerPrefs.SetInt("welcome_show", 1);
		Game.current = null;
		Load("SceneReset");
		Run("wait 0.02");
		Assert.Equal("SceneMenu", Host.Scene);
		Assert.False(File.Exists(DataFile("game.xml")));
		Assert.Equal(0, Game.current.player_xp);
		Assert.True(One<GameController>().dialogWelcome.isVisible);
	}

	[Fact]
	public void DownloadCopiesEachGameIconOnceAtATime()
	{
		Lobby();
		string a = DataFile("a.src"), b = DataFile("b.src");
		File.WriteAllText(a, "icon a");
		File.WriteAllText(b, "icon b");
		// The stale a.png is longer than the new content, so the exact-text check below shows the
		// file was overwritten rather than partly written over.
		File.WriteAllText(DataFile("a.png"), "an older, longer icon");
		// The list takes games again after a Clear.
		HiddenObjectGame.Clear();
		HiddenObjectGame.Add(new HiddenObjectGame("a.png", "file://" + a, "pkg.a", "", "", true, false));
		DownloadComponent.StartDownloadInBackground();
		// A start while one runs does nothing: b, added now, waits for the next start.
		HiddenObjectGame.Add(new HiddenObjectGame("b.png", "file://" + b, "pkg.b", "", "", true, false));
		DownloadComponent.StartDownloadInBackground();
		// Five frames let the first download finish. The missing b.png shows that the second start
		// was ignored while the first was running.
		Frames(5);
		Assert.Equal("icon a", File.ReadAllText(DataFile("a.png")));
		Assert.False(File.Exists(DataFile("b.png")));

		DownloadComponent.StartDownloadInBackground();
		Frames(5);
		Assert.Equal("icon b", File.ReadAllText(DataFile("b.png")));
	}

	[Fact]
	public void DownloadOfAMissingFileTriesFiveTimesQuietlyThenReleases()
	{
		Lobby();
		string src = DataFile("late.src");
		HiddenObjectGame.Add(new HiddenObjectGame("late.png", "file://" + src, "pkg", "", "", true, false));

		// One try a frame: the file that shows up before the fifth try is taken...
		DownloadComponent.StartDownloadInBackground();
		// Three failed tries, then the file appears and is picked up within the next three, before
		// the fifth try.
		Frames(3);
		File.WriteAllText(src, "late");
		Frames(3);
		Assert.True(File.Exists(DataFile("late.png")));

		// ...after the fifth it is not, until a later start.
		File.Delete(src);
		File.Delete(DataFile("late.png"));
		// Only Output lines written from here on are checked. The check shows that the failed
		// tries log nothing that mentions the file.
		int lines = Output.Count;
		DownloadComponent.StartDownloadInBackground();
		// Four frames mean four failed tries. The next three frames include the fifth try, after
		// which the download gives up and no longer sees the new file.
		Frames(4);
		File.WriteAllText(src, "late");
		Frames(3);
		Assert.False(File.Exists(DataFile("late.png")));
		Assert.DoesNotContain(Output.Skip(lines), l => l.Contains("late"));
		// A fresh start after the release copies the file, which shows the component is free
		// again.
		DownloadComponent.StartDownloadInBackground();
		Frames(3);
		Assert.True(File.Exists(DataFile("late.png")));
	}

	[Fact]
	public void TestSceneButtonFlashesAndMailButtonsOpenMailto()
	{
		Load("SceneTest");
		tk2dSprite button = Named("ButtonTest").GetComponent<tk2dSprite>();
		Run("click ButtonTest");
		// A click tints the button red, with blue near 0 and red near 1, and after one second it
		// is back to white.
		Assert.True(button.color.b < 0.1f && button.color.r > 0.9f);
		Run("wait 1");
		Assert.Equal(Color.white, button.color);

		Run("click ButtonMail1", "click ButtonMail2", "click ButtonMail3", "click ButtonMail4", "click ButtonMail5", "click ButtonMail6");
		// Each of the six mail buttons opens exactly one mailto link. The second one encodes
		// spaces as '+'. The sixth uses %20 and has a body that starts with dashes and carries
		// encoded device and OS lines.
		var urls = Output.Where(l => l.StartsWith("open mailto:support@game.example?subject=")).ToList();
		Assert.Equal(6, urls.Count);
		Assert.Equal("open mailto:support@game.example?subject=Hidden+Objects+Antique+Office+game+issue&body=body", urls[1]);
		Assert.StartsWith("open mailto:support@game.example?subject=Hidden%20Objects%20Antique%20Office%20game%20issue&body=---", urls[5]);
		Assert.Contains("Device%3A%20Host%20Desktop%0AOS%20Version%3A%20Host%20OS", urls[5]);
	}

	[Fact]
	public void TestCoroutineLogsItsStepsATenthOfASecondApart()
	{
		// Logging is on only around the load and the wait, and it is reset in finally, so other
		// tests see the default.
		Log.ENABLED = true;
		try
		{
			Load("SceneTest");
			Assert.Single(Output, l => l.EndsWith(":   START 0"));
			Run("wait 0.7");
		}
		finally
		{
			Log.ENABLED = false;
		}
		// Keeps only the text after the "   " marker and compares the coroutine's steps in order:
		// eleven entries, ending on START 5.
		var steps = Output.Where(l => l.Contains(":   ")).Select(l => l.Substring(l.IndexOf(":   ") + 4));
		Assert.Equal(new[] { "START 0", "FINISH0", "START 1", "FINISH1", "START 2", "FINISH2", "START 3", "FINISH3", "START 4", "FINISH4", "START 5" }, steps);
	}

	[Fact]
	public void GeneratorReportsItsMissingFolder()
	{
		Load("TextConverter");
		// The converter finds no TEXTS folder. Its Start exception is logged with the scene prefix
		// and the missing path, and it produces exactly one crash report.
		Assert.Contains(Output, l => l.StartsWith("Exception in TextConverter.Start: DirectoryNotFoundException:") && l.Contains("/TEXTS/1.txt"));
		Assert.Contains("DirectoryNotFoundException", CrashReport.reports.Single().text);
	}

	[Fact]
	public void CrashesListsAReportAndRemovesIt()
	{
		// The report from the converter carries over into SceneTest, which shows a single "Crash:
		// " label. "gui Log" prints the exception with its full type name, and "gui Remove"
		// empties the list while the "Crash reports:" header stays.
		Load("TextConverter");
		Load("SceneTest");
		Assert.Single(Host.GuiLabels, l => l.StartsWith("Crash: "));
		Run("gui Log");
		Assert.Contains(Output, l => l.StartsWith("Exception in TextConverter.Start: System.IO.DirectoryNotFoundException"));
		Run("gui Remove", "wait 0.02");
		Assert.Empty(CrashReport.reports);
		Assert.DoesNotContain(Host.GuiLabels, l => l.StartsWith("Crash: "));
		Assert.Contains("Crash reports:", Host.GuiLabels);
	}

	[Fact]
	public void TextureLoaderPutsTheLoadedTextureOnTheCollection()
	{
		string png = DataFile("t.png");
		byte[] header = new byte[24];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(header, 0);
		header[19] = 64;
		header[23] = 32;
		// A 24-byte PNG-style header. The texture is expected to come out 64 by 32, the values
		// written at offsets 19 and 23.
		File.WriteAllBytes(png, header);
		Host.Load("SceneTest");
		TextureLoader loader = One<TextureLoader>();
		// The url is set after the scene has loaded, and the 0.1 s wait lets the loader pick it up
		// and swap the collection's texture.
		loader.url = png;
		Run("wait 0.1");
		Texture texture = One<TextureLoaderSprite>().GetComponent<tk2dSprite>().Collection.materials[0].mainTexture;
		Assert.Equal(new[] { 64, 32 }, new[] { texture.width, texture.height });
	}
}
