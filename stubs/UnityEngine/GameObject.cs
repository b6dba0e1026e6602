// Stand-in for UnityEngine (Unity 4): GameObject. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject holds its component list with its Transform first. It joins the engine's object
	/// list only when it is created outside prefab making, and it turns a change of its activity in
	/// the hierarchy into Engine's Activate or Deactivate calls.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool live;      // part of the running world (a prefab is not)
		internal bool listed;    // in Engine.objects
		internal bool keep;      // DontDestroyOnLoad
		readonly Transform tr;
		string tagField = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			live = !Engine.makingPrefab;
			if (live) Engine.Register(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return tagField; } set { tagField = value; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentField)
					if (!t.go.activeSelfField) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfField) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (!live || destroyed) return;
			bool now = activeInHierarchy;
			if (!was && now) Engine.Activate(this);
			else if (was && !now) Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components)
				if (!c.destroyed && c is T) list.Add((T)(object)c);
			foreach (Transform child in g.tr.children.ToArray()) Collect(child.go, includeInactive, list);
		}

		public void SendMessage(string methodName) { Messages.Send(this, methodName, false, null, true); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, true, value, true); }

		public static GameObject FindWithTag(string tag)
		{
			// Any string works as a tag here, both when it is set and in FindWithTag; Unity throws
			// for a tag that is not defined in its tag manager.
			foreach (GameObject g in Engine.Live())
				if (g.tagField == tag && g.activeInHierarchy) return g;
			return null;
		}


		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}
}
