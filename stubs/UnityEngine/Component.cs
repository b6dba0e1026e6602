// Stand-in for UnityEngine (Unity 4): Component, Behaviour, MonoBehaviour (coroutines, Invoke) and the
// by-name messages scripts receive. Not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, enabledSent;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }

		// After Instantiate copied the fields of the original into this copy.
		internal virtual void OnCopied() { }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				if (destroyed || go == null || !go.live || !go.activeInHierarchy) return;
				if (value && awoken && !enabledSent) { enabledSent = true; Messages.Call(this, "OnEnable"); }
				else if (!value && enabledSent) { enabledSent = false; Messages.Call(this, "OnDisable"); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(this, null); }
			catch (TargetInvocationException e) { Messages.LogException(e.InnerException); return null; }
			Coroutine co = Engine.StartCoroutine(this, routine);
			if (co != null) co.methodName = methodName;
			return co;
		}

		// Stops the coroutines started by that method name.
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal double waitUntil;
		internal int yieldFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Calls script methods by name, as Unity does: private ones too, found on the runtime type and its bases.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived instance method of that name with argc parameters, or null.
		internal static MethodInfo Find(Type type, string name, int argc)
		{
			(Type, string, int) key = (type, name, argc);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition) { found = m; break; }
				if (found != null) break;
			}
			cache[key] = found;
			return found;
		}

		// A life-cycle message without argument; true when the component has the method.
		internal static bool Call(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name, 0);
			if (m == null) return false;
			Invoke(c, m, null);
			return true;
		}

		internal static void Invoke(Component c, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return; }
			catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + ": " + e.Message); return; }
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour mb = c as MonoBehaviour;
			if (routine != null && mb != null) Engine.StartCoroutine(mb, routine);
		}

		internal static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// SendMessage: every script of an active object that has the method gets it (disabled ones too).
		internal static void Send(GameObject go, string name, bool hasArg, object value, bool requireReceiver)
		{
			if (go == null || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				if (Deliver(c, name, hasArg, value)) received = true;
			}
			if (!received && requireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Calls name on c with the value when the method takes one, or without when it takes none.
		internal static bool Deliver(Component c, string name, bool hasArg, object value)
		{
			Type t = c.GetType();
			MethodInfo one = Find(t, name, 1), none = Find(t, name, 0);
			if (hasArg && one != null)
			{
				Type p = one.GetParameters()[0].ParameterType;
				if (value == null ? p.IsValueType : !p.IsInstanceOfType(value))
				{
					Debug.LogError("Failed to call function " + name + " of class " + t.Name + ": the argument does not fit " + p.Name);
					return true;
				}
				Invoke(c, one, new object[] { value });
				return true;
			}
			if (none != null) { Invoke(c, none, null); return true; }
			if (one != null)
			{
				Debug.LogError("Failed to call function " + name + " of class " + t.Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
				return true;
			}
			return false;
		}
	}
}
