// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour (invokes, coroutines), WaitForSeconds and Time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Components reach their object's transform, name and messages through the owning GameObject,
	/// while MonoBehaviour hands invokes and coroutines to Host's lists, which the frame loop runs.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;

		// The old engine's Component.active: the object's active state.
		public bool active
		{
			get => gameObject.active;
			set => gameObject.active = value;
		}

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				isEnabled = value;
				if (this is MonoBehaviour b && gameObject != null)
				{
					Host.Refresh(b);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;

		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, seq = Host.seq++ });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate, seq = Host.seq++ });
		public void CancelInvoke() => Host.invokes.RemoveAll(i => i.target == (object)this);
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, Host.Method(GetType(), methodName, false), null));

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, done = routine == null };
			if (!c.done)
			{
				c.stack.Push(routine);
				Host.Step(c);
				Host.routines.Add(c);
			}
			return c;
		}
	}

	public class YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame = -1;
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Always 0.02 here, one fixed simulated frame, unlike Unity, where it is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime => Host.FrameTime;
	}
}
