// Stand-in for the Unity engine's GameObject: components, activation, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject keeps its components in a list also registered with Host, and AddComponent and
	/// SetActive go through Host so scripts get Awake, OnEnable and OnDisable.
	/// </summary>
	public enum SendMessageOptions
	{
		RequireReceiver, DontRequireReceiver
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab, keep;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.all.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool IsLive => !destroyed && !transform.root.gameObject.prefab;

		// The old engine's `active`: reads whether the object is active in the hierarchy, sets it active itself.
		public bool active
		{
			get => activeInHierarchy;
			set => SetActive(value);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Host.Sync(this);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Host.comps.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour b)
			{
				Host.Refresh(b);
			}
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Host.Method(c.GetType(), methodName, true);
				if (m != null && !c.destroyed)
				{
					received = true;
					Host.Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}
}
