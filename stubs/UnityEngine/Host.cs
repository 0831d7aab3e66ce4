// Stand-in for the Unity engine's player loop: scenes, the simulated frame, life cycle calls, invokes, coroutines, destroys and the host's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Host drives the simulated game: Load builds a registered scene after destroying root objects
	/// that are neither kept nor prefabs. Each Frame applies queued input, sets Time.time to the
	/// frame count times 0.02, then runs Start, Update, due invokes, coroutine steps and OnGUI
	/// before carrying out due destroys and any pending level load. Life cycle calls find methods
	/// by reflection, cached per type and name, and exceptions are reported rather than thrown. The
	/// defer counter holds back Awake and OnEnable while a scene or clone is built, and Reset
	/// clears the shared state between runs.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		const float Eps = 0.0001f;
		public static Action<string> Print = Console.WriteLine;
		public static string Scene;
		public static bool Quit;
		public static List<string> GuiLabels { get; } = new List<string>();

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
			public long seq;
		}

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<(Object obj, float time)> destroys = new List<(Object, float)>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(string label, int n)> presses = new List<(string, int)>();
		internal static Dictionary<string, int> guiCounts = new Dictionary<string, int>();
		internal static int defer, frame;
		internal static long seq;
		internal static string pendingLevel;

		public static List<GameObject> Objects => all.Where(g => g.IsLive).ToList();

		public static void Register(string scene, Action build) => scenes[scene] = build;

		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		public static void Load(string scene)
		{
			pendingLevel = null;
			if (!scenes.TryGetValue(scene, out Action build))
			{
				Debug.LogError("Level '" + scene + "' couldn't be loaded because it has not been registered");
				return;
			}
			foreach (GameObject go in all.ToArray())
			{
				if (go.transform.parent == null && !go.keep && !go.prefab)
				{
					DestroyNow(go);
				}
			}
			Scene = scene;
			defer++;
			try
			{
				build();
			}
			finally
			{
				defer--;
			}
			Sync(null);
		}

		/// <summary>
		/// Unlike Unity's player loop, a frame here calls no FixedUpdate or LateUpdate and runs no
		/// physics step, and its time never depends on real time.
		/// </summary>
		public static void Frame()
		{
			frame++;
			Input.Apply();
			Time.time = (float)(frame * (double)FrameTime);
			foreach (MonoBehaviour b in Scripts())
			{
				if (b.awoken && !b.started && Running(b))
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator e)
					{
						b.StartCoroutine(e);
					}
				}
			}
			foreach (MonoBehaviour b in Scripts())
			{
				if (b.started && Running(b))
				{
					Call(b, "Update");
				}
			}
			RunInvokes();
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.done && c.frame != frame && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy)
				{
					Step(c);
				}
			}
			routines.RemoveAll(c => c.done || c.owner.destroyed);
			GuiLabels.Clear();
			guiCounts.Clear();
			foreach (MonoBehaviour b in Scripts())
			{
				if (b.awoken && Running(b))
				{
					Call(b, "OnGUI");
				}
			}
			presses.Clear();
			foreach ((Object obj, float time) d in destroys.ToArray())
			{
				if (d.time <= Time.time + Eps)
				{
					destroys.Remove(d);
					DestroyNow(d.obj);
				}
			}
			if (pendingLevel != null)
			{
				Load(pendingLevel);
			}
		}

		public static void Wait(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time + Eps < end)
			{
				Frame();
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in all.ToArray())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			all.Clear();
			comps.Clear();
			destroys.Clear();
			invokes.Clear();
			routines.Clear();
			presses.Clear();
			GuiLabels.Clear();
			Input.now = new Input.State();
			Input.next = new Input.State();
			frame = 0;
			defer = 0;
			Time.time = 0;
			Quit = false;
			Scene = null;
			pendingLevel = null;
			PlayerPrefs.values = null;
		}

		public static void MouseDown(Vector2 screen)
		{
			Input.next.mouse = screen;
			Input.next.down = true;
		}

		public static void MouseMove(Vector2 screen) => Input.next.mouse = screen;

		public static void MouseUp(Vector2 screen)
		{
			Input.next.mouse = screen;
			Input.next.up = true;
		}

		public static void Touches(params Touch[] touches)
		{
			Input.next.touches = touches;
			if (touches.Length > 0)
			{
				Input.next.mouse = touches[0].position;
			}
		}

		public static void Key(KeyCode key) => Input.next.keys.Add(key);

		public static void GuiPress(string label, int n = 1) => presses.Add((label, n));

		static IEnumerable<MonoBehaviour> Scripts() => comps.OfType<MonoBehaviour>().ToArray();

		static bool Running(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.IsLive && b.gameObject.activeInHierarchy;

		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invokes)
				{
					if (i.due <= Time.time + Eps && (next == null || i.due < next.due || i.due == next.due && i.seq < next.seq))
					{
						next = i;
					}
				}
				if (next == null)
				{
					return;
				}
				if (next.repeat > 0 && !next.target.destroyed)
				{
					next.due += next.repeat;
				}
				else
				{
					invokes.Remove(next);
				}
				if (!next.target.destroyed)
				{
					MethodInfo m = Method(next.target.GetType(), next.method, false);
					if (m == null)
					{
						Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
					}
					Call(next.target, m, null);
				}
			}
		}

		// Runs a coroutine until its next yield; a nested IEnumerator runs as a sub-coroutine.
		internal static void Step(Coroutine c)
		{
			c.frame = frame;
			while (!c.done)
			{
				if (c.wait is WWW w && !w.isDone || c.wait is Coroutine sub && !sub.done || Time.time + Eps < c.until)
				{
					return;
				}
				c.wait = null;
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					string n = top.GetType().Name;
					Report(e, c.owner.GetType().Name + "." + (n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n));
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					c.done = c.stack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator e2)
				{
					c.stack.Push(e2);
					continue;
				}
				if (y is WaitForSeconds s)
				{
					c.until = Time.time + s.seconds;
				}
				else if (y is WWW || y is Coroutine)
				{
					c.wait = y;
				}
				return;
			}
		}

		// Calls Awake the first time the script is live and active, then OnEnable/OnDisable as its state changes.
		internal static void Refresh(MonoBehaviour b)
		{
			if (defer > 0 || b.destroyed)
			{
				return;
			}
			GameObject go = b.gameObject;
			if (!b.awoken && go.IsLive && go.activeInHierarchy)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool on = b.awoken && !b.destroyed && b.enabled && go.IsLive && go.activeInHierarchy;
			if (on != b.on)
			{
				b.on = on;
				Call(b, on ? "OnEnable" : "OnDisable");
			}
		}

		// Refresh for the scripts of the object and its children (tree order = creation order of a clone), or all scripts.
		internal static void Sync(GameObject root)
		{
			if (defer > 0)
			{
				return;
			}
			foreach (Component c in root == null ? (IEnumerable<Component>)Scripts() : root.components.ToArray())
			{
				if (c is MonoBehaviour b)
				{
					Refresh(b);
				}
			}
			if (root != null)
			{
				foreach (Transform t in root.transform.children.ToArray())
				{
					Sync(t.gameObject);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
				{
					DestroyNow(c);
				}
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				go.transform.parent?.children.Remove(go.transform);
				go.transform.destroyed = true;
				comps.Remove(go.transform);
				go.destroyed = true;
				all.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform)
				{
					return;
				}
				if (c is MonoBehaviour b)
				{
					if (b.on)
					{
						b.on = false;
						Call(b, "OnDisable");
					}
					if (b.awoken)
					{
						Call(b, "OnDestroy");
					}
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				comps.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		// A method of the type or its base types, private ones too, with no parameter (or one when withArg).
		internal static MethodInfo Method(Type type, string name, bool withArg)
		{
			if (methods.TryGetValue((type, name, withArg), out MethodInfo m))
			{
				return m;
			}
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= (withArg ? 1 : 0));
			}
			return methods[(type, name, withArg)] = m;
		}

		static object Call(MonoBehaviour b, string name) => Call(b, Method(b.GetType(), name, false), null);

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException ? e.InnerException : e, target.GetType().Name + "." + m.Name);
				return null;
			}
		}

		internal static void Report(Exception e, string where)
		{
			Print("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
			CrashReport.Write("Exception in " + where + ": " + e);
		}
	}
}
