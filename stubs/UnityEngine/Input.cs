// Stand-in for the Unity engine's Input, Touch, KeyCode and Screen: input the host feeds in for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Host writes input into next, which each frame's Apply makes current, keeping only the mouse
	/// position.
	/// </summary>
	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Home = 278, Menu = 319
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input
	{
		internal class State
		{
			public Vector3 mouse;
			public bool down, up;
			public Touch[] touches = new Touch[0];
			public HashSet<KeyCode> keys = new HashSet<KeyCode>();
		}

		internal static State now = new State(), next = new State();

		internal static void Apply()
		{
			now = next;
			next = new State { mouse = now.mouse };
		}

		public static Vector3 mousePosition => now.mouse;
		public static Touch[] touches => (Touch[])now.touches.Clone();
		public static int touchCount => now.touches.Length;
		public static bool GetMouseButtonDown(int button) => button == 0 && now.down;
		public static bool GetMouseButtonUp(int button) => button == 0 && now.up;
		public static bool GetKeyDown(KeyCode key) => now.keys.Contains(key);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 600, unlike Unity's actual screen.
		/// </summary>
		public static int width => 1024;
		public static int height => 600;
	}
}
