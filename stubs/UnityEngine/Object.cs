// Stand-in for the Unity engine's Object: names, "destroyed is null", Instantiate (tree clone with inner references remapped), Destroy, DontDestroyOnLoad; and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects count as null once destroyed, and Destroy queues them for the end of a frame.
	/// Instantiate clones a whole tree with Host.defer raised, copies the scripts' serialized
	/// fields remapped to the clones, then syncs life cycle calls.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get => objectName;
			set => objectName = value;
		}

		static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0)
		{
			if (obj)
			{
				Host.destroys.Add((obj, Time.time + t));
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go)
			{
				go.transform.root.gameObject.keep = true;
			}
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone;
			Host.defer++;
			try
			{
				clone = CloneTree(source, null, map);
				clone.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component c && !(c is Transform))
					{
						CopyFields(c, (Component)pair.Value, map);
					}
				}
			}
			finally
			{
				Host.defer--;
			}
			Host.Sync(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					map[c] = go.AddComponent(c.GetType());
				}
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				CloneTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		// Copies the fields the engine serializes: public and [SerializeField] ones of the script's own classes.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
			{
				((Behaviour)to).enabled = b.enabled;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		/// <summary>
		/// A field holding an ordinary class instance is shared with the clone here, unlike Unity,
		/// which deep-copies serializable classes.
		/// </summary>
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
			{
				return map.TryGetValue(o, out Object c) ? c : o;
			}
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(Remap(a.GetValue(i), map), i);
				}
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list)
				{
					copy.Add(Remap(e, map));
				}
				return copy;
			}
			return v;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
