/*
 * Drives a loaded scene from text: Run loads the scene and runs one frame, then passes each input
 * line to Command until input ends, a line reads quit, or Host.Quit is set. Each command becomes
 * Host calls, each followed by a Host.Frame call; tap, drag and pinch span several frames.
 * Positions are screen pixels both in and out, since Show converts world positions back.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Runs a scene and feeds it the commands read one a line: input, waiting and printing what the
/// scene shows.
/// </summary>
public static class Shell
{
	const string Help = "commands: wait SECONDS, tap X Y, drag X1 Y1 X2 Y2, pinch X Y FROM TO, click NAME [N], key NAME, gui LABEL [N], show, quit";

	public static void Run(string scene, TextReader input)
	{
		Host.Load(scene);
		Host.Frame();
		string line;
		// Host.Quit is checked before reading, so a scene that quits stops the loop without
		// consuming another line.
		while (!Host.Quit && (line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			Command(line);
		}
		// Quitting destroys every object, as the engine does, so OnDestroy handlers save.
		Host.Reset();
	}

	public static void Command(string line)
	{
		// Empty entries are removed, so repeated spaces are harmless and a blank line does
		// nothing.
		string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
		{
			return;
		}
		// A known word with the wrong argument count falls through to the help text, as plain wait
		// does.
		if (a[0] == "wait" && a.Length == 2)
		{
			Host.Wait(F(a[1]));
		}
		else if (a[0] == "tap" && a.Length == 3)
		{
			Vector2 p = new Vector2(F(a[1]), F(a[2]));
			Host.MouseDown(p);
			Host.Frame();
			Host.MouseUp(p);
			Host.Frame();
		}
		else if (a[0] == "drag" && a.Length == 5)
		{
			Vector2 from = new Vector2(F(a[1]), F(a[2]));
			Vector2 to = new Vector2(F(a[3]), F(a[4]));
			Host.MouseDown(from);
			Host.Frame();
			// Ten moves at i/10: from (0, 0) to (100, 0) the mouse visits x 10, 20, up to 100,
			// then lifts at the end point.
			for (int i = 1; i <= 10; i++)
			{
				Host.MouseMove(Vector2.Lerp(from, to, i / 10f));
				Host.Frame();
			}
			Host.MouseUp(to);
			Host.Frame();
		}
		else if (a[0] == "pinch" && a.Length == 5)
		{
			// The fingers sit distance/2 either side of (x, y): from 100 to 200 they begin 100
			// apart, move through 110 to 200, and end 200 apart.
			float x = F(a[1]), y = F(a[2]), from = F(a[3]), to = F(a[4]);
			Pinch(x, y, from, TouchPhase.Began);
			for (int i = 1; i <= 10; i++)
			{
				Pinch(x, y, from + (to - from) * i / 10f, TouchPhase.Moved);
			}
			Pinch(x, y, to, TouchPhase.Ended);
		}
		else if (a[0] == "click" && a.Length > 1)
		{
			int n;
			string name = Rest(a, out n);
			GameObject go = Find(name, n);
			if (go == null)
			{
				Host.Print("no " + name);
				return;
			}
			tk2dButton button = go.GetComponent<tk2dButton>();
			if (button != null)
			{
				button.Press();
			}
			else
			{
				go.SendMessage("OnClick");
			}
			Host.Frame();
		}
		else if (a[0] == "key" && a.Length == 2)
		{
			// Enum.Parse ignores case; an unknown key name throws, and nothing here catches it.
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
			Host.Frame();
		}
		else if (a[0] == "gui" && a.Length > 1)
		{
			int n;
			string label = Rest(a, out n);
			Host.GuiPress(label, n);
			Host.Frame();
		}
		else if (a[0] == "show")
		{
			Show();
		}
		else
		{
			Host.Print(Help);
		}
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The words after the command, and the trailing number N (default 1) when there is one.
	/// </summary>
	static string Rest(string[] a, out int n)
	{
		// A trailing number counts only when at least one word precedes it: click Button Play 2
		// gives name Button Play and n 2, while click 3 gives name 3 and n 1.
		int last = a.Length;
		if (a.Length > 2 && int.TryParse(a[a.Length - 1], out n))
		{
			last--;
		}
		else
		{
			n = 1;
		}
		return string.Join(" ", a, 1, last - 1);
	}

	static void Pinch(float x, float y, float distance, TouchPhase phase)
	{
		Host.Touches(Finger(0, x - distance / 2, y, phase), Finger(1, x + distance / 2, y, phase));
		Host.Frame();
	}

	static Touch Finger(int id, float x, float y, TouchPhase phase)
	{
		Touch t = new Touch();
		t.fingerId = id;
		t.position = new Vector2(x, y);
		t.phase = phase;
		return t;
	}

	static GameObject Find(string name, int n)
	{
		foreach (GameObject go in Host.Objects)
		{
			// n counts down over active matches only, so n 2 returns the second; n 0 never reaches
			// zero and returns null.
			if (go.name == name && go.activeInHierarchy && --n == 0)
			{
				return go;
			}
		}
		return null;
	}

	static void Show()
	{
		foreach (GameObject go in Host.Objects.ToArray())
		{
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			Dialog dialog = go.GetComponent<Dialog>();
			if (!go.activeInHierarchy || (text == null && sprite == null && dialog == null))
			{
				continue;
			}
			string s = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
			{
				s = t.gameObject.name + "/" + s;
			}
			if (text != null)
			{
				s += " \"" + text.text.Replace("\n", "\\n") + "\"";
			}
			if (sprite != null)
			{
				s += " [" + sprite.spriteName + "]";
			}
			Color c = sprite != null ? sprite.color : text != null ? text.color : Color.white;
			// Colour is printed only when a channel is below 1, so plain white prints nothing.
			if (c.r < 1 || c.g < 1 || c.b < 1)
			{
				s += " colour " + c.r.ToString("0.00", CultureInfo.InvariantCulture) + "," + c.g.ToString("0.00", CultureInfo.InvariantCulture) + "," + c.b.ToString("0.00", CultureInfo.InvariantCulture);
			}
			if (c.a < 1)
			{
				s += " alpha " + c.a.ToString("0.00", CultureInfo.InvariantCulture);
			}
			Material material = sprite != null && sprite.Collection != null ? sprite.Collection.materials[0] : null;
			if (material != null && material.mainTexture != null)
			{
				s += " texture " + material.mainTexture.width + "x" + material.mainTexture.height;
			}
			Vector3 r = go.transform.eulerAngles;
			if (r != Vector3.zero)
			{
				s += " rotation (" + (int)Math.Round(r.x) + ", " + (int)Math.Round(r.y) + ", " + (int)Math.Round(r.z) + ")";
			}
			if (dialog != null)
			{
				s += dialog.isVisible ? " open" : " closed";
			}
			// In screen pixels, as tap takes them, where the scene has a camera.
			Vector3 p = go.transform.position;
			Camera camera = Camera.main;
			if (camera != null)
			{
				// Traced for SceneMain's origin camera at size 300: world (-460, 260) prints as
				// (52, 560); with the lobby camera at (512, 300), world and screen coincide.
				p = (p - camera.transform.position) * (300 / camera.orthographicSize) + new Vector3(512, 300, 0);
			}
			Host.Print(s + " at (" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")");
		}
		foreach (string label in Host.GuiLabels)
		{
			Host.Print("gui: " + label);
		}
	}
}
