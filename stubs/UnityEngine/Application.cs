// Stand-in for the Unity engine's services: Application, PlayerPrefs, Resources, Debug, WWW, CrashReport, GUILayout, audio, the Java bridge and asset holders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the Unity engine on a desktop host: files in the data folder stand in for storage,
	/// Host prints replace audio, URLs and Java calls, and GUILayout reads scripted presses.
	/// </summary>
	public enum SystemLanguage
	{
		English, Russian
	}

	public enum DeviceType
	{
		Unknown, Handheld, Console, Desktop
	}

	public enum TextureWrapMode
	{
		Repeat, Clamp
	}

	public enum FilterMode
	{
		Point, Bilinear, Trilinear
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				// Reads GAME_DATA_DIR, else ./data, and creates the folder on every read, unlike
				// Unity's fixed per-app folder.
				string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
		public static void LoadLevel(string name) => Host.pendingLevel = name;
		public static void OpenURL(string url) => Host.Print("open " + url);

		public static void Quit()
		{
			Host.Quit = true;
			Host.Print("quit");
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

		// Lines "key=value", read on first use (again after Host.Reset), written on every change.
		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.LastIndexOf('=');
							values[Uri.UnescapeDataString(line.Substring(0, eq))] = int.Parse(line.Substring(eq + 1));
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Rewrites the whole file on every SetInt, where Unity defers writing until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + p.Value));
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Looks only for .txt, .png, .wav or .ogg files in the Resources folder beside the
		/// executable; clips carry only a name and textures only a size.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt"))
			{
				return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			}
			if (File.Exists(file + ".png"))
			{
				Texture2D t = Texture2D.FromPng(File.ReadAllBytes(file + ".png"));
				t.name = name;
				return t;
			}
			if (File.Exists(file + ".wav") || File.Exists(file + ".ogg"))
			{
				return new AudioClip { name = name };
			}
			return null;
		}

	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message?.ToString() ?? "Null");
		public static void LogError(object message) => Host.Print("error: " + message);
	}

	public class WWW
	{
		static HttpClient client = new HttpClient();
		byte[] data;
		volatile bool done;
		public string error;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
			{
				try
				{
					data = File.ReadAllBytes(url.Substring(7));
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				done = true;
				return;
			}
			Task.Run(async () =>
			{
				try
				{
					using HttpResponseMessage r = await client.GetAsync(url);
					if (r.IsSuccessStatusCode)
					{
						data = await r.Content.ReadAsByteArrayAsync();
					}
					else
					{
						error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				done = true;
			});
		}

		public bool isDone => done;
		public byte[] bytes => data ?? new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => Texture2D.FromPng(bytes);
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	public class CrashReport
	{
		string file;
		public DateTime time;
		public string text;

		public static CrashReport[] reports => Directory.GetFiles(Application.persistentDataPath, "crash_*.txt").OrderBy(f => f)
			.Select(f => new CrashReport { file = f, time = new DateTime(long.Parse(Path.GetFileNameWithoutExtension(f).Substring(6))), text = File.ReadAllText(f) }).ToArray();

		public void Remove() => File.Delete(file);

		internal static void Write(string text)
		{
			long ticks = DateTime.Now.Ticks;
			while (File.Exists(Path.Combine(Application.persistentDataPath, "crash_" + ticks + ".txt")))
			{
				ticks++;
			}
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "crash_" + ticks + ".txt"), text);
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) => Host.GuiLabels.Add(text);

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Host.GuiLabels.Add(text);
			Host.guiCounts[text] = Host.guiCounts.GetValueOrDefault(text) + 1;
			// True only when Host.presses holds this label with its call count so far, and that
			// entry is used up, unlike Unity, where a click decides.
			return Host.presses.Remove((text, Host.guiCounts[text]));
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			if (clip != null)
			{
				Host.Print((loop ? "loop " : "play ") + clip.name);
			}
		}

		public void Stop()
		{
			if (clip != null)
			{
				Host.Print("stop " + clip.name);
			}
		}

		public void PlayOneShot(AudioClip c)
		{
			if (c != null)
			{
				Host.Print("play " + c.name);
			}
		}
	}

	public class AndroidJavaClass
	{
		string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			// Prints the call and returns default(T) without calling Java.
			CallStatic(method, args);
			return default;
		}

		public void CallStatic(string method, params object[] args) => Host.Print(className + "." + method + "(" + string.Join(", ", args) + ")");
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Host";
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string operatingSystem => "Host OS";
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object
	{
		public int width, height;
		public TextureWrapMode wrapMode;
		public FilterMode filterMode;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Size from the PNG header (IHDR).
		internal static Texture2D FromPng(byte[] png) => png.Length >= 24 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G'
			? new Texture2D(png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23])
			: new Texture2D(0, 0);
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position)
		{
		}
	}

	public class TrailRenderer : Renderer
	{
	}
}
