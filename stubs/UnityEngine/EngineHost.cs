// Stand-in for the part of Unity that runs a game: the frame loop (life cycle, coroutines, invokes, physics),
// scene loading, input, log, and Instantiate's copying; with the host side (EngineHost) that the example program
// and the tests drive it through. Not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	// A component that shows something on screen; HostShown() returns what it shows, or null.
	public interface IHostShown
	{
		/// <summary>
		/// Runs a simulated Unity world with no screen or sound. EngineHost is what the host calls:
		/// it resets state, registers scene and asset builders, loads scenes, steps frames, and
		/// reads back the log and the screen lines. Engine keeps the list of objects and drives
		/// each frame through Start, FixedUpdate with physics, Update, coroutines, invokes, timed
		/// destroys and any pending level load. It also copies objects for Instantiate through
		/// reflection. This interface method returns the text a component shows, or null.
		/// </summary>
		string HostShown();
	}

	public static class EngineHost
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<string, GameObject>> assets = new Dictionary<string, Func<string, GameObject>>();
		static readonly List<string> history = new List<string>();
		static readonly List<string> log = new List<string>();
		static string loadedScene;
		static string prefsPath;

		public static Action<string> LogSink;
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static SystemLanguage Language = SystemLanguage.Japanese;

		public static string LoadedScene { get { return loadedScene; } }
		public static List<string> LoadHistory { get { return history; } }
		public static List<string> Log { get { return log; } }

		// A fresh engine; the registered scenes (and LogSink) are kept.
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects)
			{
				foreach (Component c in g.components) c.destroyed = true;
				g.destroyed = true;
				g.listed = false;
			}
			Engine.objects.Clear();
			Engine.destroyQueue.Clear();
			Engine.invokes.Clear();
			Engine.running.Clear();
			Engine.pendingLevel = null;
			Engine.frame = 0;
			Engine.time = Engine.realtime = Engine.fixedAccum = 0;
			Engine.timeScale = 1f;
			Engine.inFixed = false;
			Engine.makingPrefab = false;
			log.Clear();
			history.Clear();
			loadedScene = null;
			Input.Reset();
			Physics.Reset();
			Camera.all.Clear();
			Screen.Reset();
			PlayerPrefs.values.Clear();
			prefsPath = null;
			// Platform and language are fixed values here (Android and Japanese) until the host
			// sets them, unlike Unity, which reports the device it runs on.
			Platform = RuntimePlatform.Android;
			Language = SystemLanguage.Japanese;
			// Random restarts from seed 0 on every Reset, so runs repeat exactly; Unity picks a
			// different seed on each run.
			Random.rng = new System.Random(0);
			Resources.loaded.Clear();
			Application.targetFrameRate = 0;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// The prefabs that Resources.Load gives for the paths in a folder, built by name (kept as the scenes are).
		public static void RegisterAssets(string folder, Func<string, GameObject> build) { assets[folder] = build; }

		internal static GameObject Asset(string path)
		{
			Func<string, GameObject> build;
			int i = path.LastIndexOf('/');
			return i > 0 && assets.TryGetValue(path.Substring(0, i), out build) ? build(path.Substring(i + 1)) : null;
		}

		// At once: every live object not kept by DontDestroyOnLoad is destroyed, then the scene's builder runs.
		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in new List<GameObject>(Engine.Live()))
				if (g.transform.parentField == null && !g.keep && !g.destroyed) Engine.DestroyNow(g);
			Engine.destroyQueue.RemoveAll(kv => kv.Key.destroyed);
			loadedScene = name;
			history.Add(name);
			Engine.makingPrefab = false;
			if (build != null) build();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Engine.Frame();
		}

		/// <summary>
		/// Every frame here is a fixed 0.02 seconds of unscaled time, so one second is 50 frames;
		/// for example, RunSeconds(0.5f) runs 25 frames. In Unity the length of a frame varies with
		/// the machine.
		/// </summary>
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds * 50.0)); }

		public static void PressKey(KeyCode key) { Input.PressKey(key); }
		public static void MouseDown(float x, float y) { Input.Mouse(0, x, y); }
		public static void MouseMove(float x, float y) { Input.Mouse(1, x, y); }
		public static void MouseUp(float x, float y) { Input.Mouse(2, x, y); }

		// SendMessage to the first active live object of that name.
		public static bool Send(string objectName, string message)
		{
			foreach (GameObject g in Engine.Live())
				if (g.name == objectName && g.activeInHierarchy) { g.SendMessage(message); return true; }
			return false;
		}

		// A message to every active object, e.g. OnApplicationPause(true) when the app goes to the background.
		public static void SendAll(string message, object arg)
		{
			foreach (GameObject g in new List<GameObject>(Engine.Live()))
				if (!g.destroyed && g.activeInHierarchy) Messages.Send(g, message, arg != null, arg, false);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.Live())
				if (g.name == name) return g;
			return null;
		}

		// "<object name>: <what it shows>" for each active object showing something, its renderer not disabled, its scale not 0.
		public static List<string> ScreenLines()
		{
			List<string> lines = new List<string>();
			foreach (GameObject g in Engine.Live())
			{
				if (!g.activeInHierarchy) continue;
				Renderer r = g.GetComponent<Renderer>();
				if (r != null && !r.enabled || g.transform.lossyScale.x == 0f || g.transform.lossyScale.y == 0f) continue;
				foreach (Component c in g.components)
				{
					IHostShown shown = c as IHostShown;
					Behaviour b = c as Behaviour;
					if (shown == null || c.destroyed || (b != null && !b.enabled)) continue;
					string s = shown.HostShown();
					if (s != null) { lines.Add(g.name + ": " + s); break; }
				}
			}
			return lines;
		}

		public static void Seed(int seed) { Random.rng = new System.Random(seed); }

		// Setting it loads the saved prefs from that file when it exists; PlayerPrefs.Save writes there.
		public static string PrefsPath
		{
			get { return prefsPath; }
			set
			{
				prefsPath = value;
				if (!string.IsNullOrEmpty(value) && File.Exists(value)) PlayerPrefs.Load(value);
			}
		}

		// An object that is not live: no life cycle, not found; Instantiate of it gives live copies.
		public static GameObject Prefab(string name) { return Engine.NewPrefab(name); }
	}

	internal sealed class Invocation
	{
		public MonoBehaviour owner;
		public MethodInfo method;
		public double at;
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<MonoBehaviour> running = new List<MonoBehaviour>();
		internal static bool makingPrefab, inFixed;
		internal static int frame;
		internal static double time, realtime, fixedAccum;
		internal static float timeScale = 1f;
		internal static string pendingLevel;
		internal const double FrameTime = 0.02;
		// Times given as floats (0.2f is a hair above 0.2) are due at the frame they name.
		const double Slack = 1e-5;

		static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> collectionFields = new Dictionary<Type, FieldInfo[]>();

		internal static void Write(string line)
		{
			EngineHost.Log.Add(line);
			if (EngineHost.LogSink != null) EngineHost.LogSink(line);
		}

		internal static void Register(GameObject g)
		{
			if (g.listed) return;
			g.listed = true;
			objects.Add(g);
		}

		internal static IEnumerable<GameObject> Live()
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject g = objects[i];
				if (g.live && !g.destroyed) yield return g;
			}
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject g in Live())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static GameObject NewPrefab(string name)
		{
			bool old = makingPrefab;
			makingPrefab = true;
			try { return new GameObject(name); }
			finally { makingPrefab = old; }
		}

		static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(root.transform, list);
			return list;
		}

		static void AddSubtree(Transform t, List<GameObject> list)
		{
			list.Add(t.go);
			foreach (Transform c in t.children.ToArray()) AddSubtree(c, list);
		}

		// ---- components and life cycle ----

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.destroyed) { Debug.LogError("AddComponent on a destroyed object"); return null; }
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (req.m_Type0 == null) continue;
				// a renderer of any kind will do for one that needs a MeshRenderer
				Type have = typeof(Renderer).IsAssignableFrom(req.m_Type0) ? typeof(Renderer) : req.m_Type0;
				if (go.GetComponent(have) == null) AddComponent(go, req.m_Type0);
			}
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Messages.LogException(e.InnerException); return null; }
			c.go = go;
			go.components.Add(c);
			FillCollections(c);
			if (go.live && go.activeInHierarchy) Wake(c);
			return c;
		}

		static bool Enabled(Component c)
		{
			Behaviour b = c as Behaviour;
			return b == null || b.enabled;
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Messages.Call(c, "Awake");
			}
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (Enabled(c) && !c.enabledSent)
			{
				c.enabledSent = true;
				Messages.Call(c, "OnEnable");
			}
		}

		// The object became active in the hierarchy: Awake (once) and OnEnable for it and its active children.
		internal static void Activate(GameObject root)
		{
			foreach (GameObject g in Subtree(root))
				foreach (Component c in g.components.ToArray())
					if (!c.destroyed && !g.destroyed && g.live && g.activeInHierarchy) Wake(c);
		}

		// The object became inactive: OnDisable, and its coroutines stop.
		internal static void Deactivate(GameObject root)
		{
			foreach (GameObject g in Subtree(root))
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) mb.StopAllCoroutines();
					if (c.enabledSent)
					{
						c.enabledSent = false;
						Messages.Call(c, "OnDisable");
					}
				}
		}

		// The object got a new parent: it takes the parent's liveness, and may have become (in)active.
		internal static void Reparented(GameObject go, bool wasActive)
		{
			if (go.destroyed) return;
			Transform p = go.transform.parentField;
			bool live = p == null ? go.live : p.go.live;
			if (live && !go.live)
			{
				MakeLive(go);
				if (go.activeInHierarchy) Activate(go);
				return;
			}
			if (!live && go.live)
			{
				if (wasActive) Deactivate(go);
				foreach (GameObject g in Subtree(go)) g.live = false;
				return;
			}
			if (!go.live) return;
			bool now = go.activeInHierarchy;
			if (!wasActive && now) Activate(go);
			else if (wasActive && !now) Deactivate(go);
		}

		static void MakeLive(GameObject root)
		{
			foreach (GameObject g in Subtree(root))
			{
				g.live = true;
				Register(g);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null)
			{
				List<GameObject> list = Subtree(g);
				foreach (GameObject x in list)
					foreach (Component k in x.components.ToArray())
						if (k.enabledSent) { k.enabledSent = false; Messages.Call(k, "OnDisable"); }
				foreach (GameObject x in list)
					foreach (Component k in x.components.ToArray())
						if (!k.destroyed) DestroyComponent(k);
				foreach (GameObject x in list) x.destroyed = true;
				Transform p = g.transform.parentField;
				if (p != null) p.children.Remove(g.transform);
				g.transform.parentField = null;
			}
			else if (c != null)
			{
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c.enabledSent) { c.enabledSent = false; Messages.Call(c, "OnDisable"); }
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.StopAllCoroutines();
				invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
			}
			if (c.awoken) Messages.Call(c, "OnDestroy");
			c.destroyed = true;
		}

		// ---- the frame ----

		internal static void Frame()
		{
			frame++;
			Input.BeginFrame();
			double dt = FrameTime * timeScale;
			time += dt;
			realtime += FrameTime;
			RunStarts();
			fixedAccum += dt;
			// The fixed step equals the frame time. At timeScale 1 this gives exactly one
			// FixedUpdate per frame, and at timeScale 0.5 it gives one every second frame, because
			// fixedAccum only reaches 0.02 then. In Unity, frames and fixed steps are independent,
			// so the count per frame varies.
			while (timeScale > 0f && fixedAccum >= FrameTime - 1e-9)
			{
				fixedAccum -= FrameTime;
				inFixed = true;
				try
				{
					Each("FixedUpdate");
					Physics.Step(Time.step);
				}
				finally { inFixed = false; }
			}
			RunStarts();
			// Only FixedUpdate and Update are sent; LateUpdate and OnGUI are never called here,
			// unlike Unity, which sends both every frame.
			Each("Update");
			RunCoroutines();
			RunInvokes();
			ProcessDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				EngineHost.LoadScene(level);
			}
			Compact();
		}

		static void RunStarts()
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject g = objects[i];
				if (!g.live || g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.started || mb.destroyed || !mb.enabled || !mb.awoken || !g.activeInHierarchy) continue;
					mb.started = true;
					Messages.Call(mb, "Start");
				}
			}
		}

		// One message to every enabled script of the active objects, Start first where it has not run yet.
		static void Each(string message)
		{
			int count = objects.Count;
			for (int i = 0; i < count; i++)
			{
				GameObject g = objects[i];
				if (!g.live || g.destroyed || !g.activeInHierarchy) continue;
				List<Component> comps = g.components;
				for (int k = 0; k < comps.Count; k++)
				{
					MonoBehaviour mb = comps[k] as MonoBehaviour;
					if (mb == null || mb.destroyed || !mb.enabled || !mb.awoken) continue;
					if (g.destroyed || !g.activeInHierarchy) break;
					if (!mb.started)
					{
						mb.started = true;
						Messages.Call(mb, "Start");
						if (mb.destroyed || !mb.enabled || !g.activeInHierarchy) continue;
					}
					Messages.Call(mb, message);
				}
			}
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("Coroutine couldn't be started: the routine is null"); return null; }
			if (mb.destroyed || mb.go == null || !mb.go.live || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			mb.coroutines.Add(co);
			if (!running.Contains(mb)) running.Add(mb);
			Step(co);
			return co;
		}

		// Runs the coroutine to its next yield.
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Messages.LogException(e); co.done = true; return; }
			if (co.done) return;
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.waitFor = y;
			co.yieldFrame = frame;
			WaitForSeconds w = y as WaitForSeconds;
			if (w != null) co.waitUntil = time + w.seconds;
		}

		static bool Ready(Coroutine co)
		{
			// Every yield other than WaitForSeconds resumes on the next frame, after Update. A
			// yielded Coroutine is not waited for, and WaitForEndOfFrame and WaitForFixedUpdate
			// have no timing of their own. Unity, by contrast, waits for a nested coroutine to
			// finish and resumes the other two at the end of the frame or after the next
			// FixedUpdate.
			if (co.yieldFrame >= frame) return false;
			if (co.waitFor is WaitForSeconds) return time >= co.waitUntil - Slack;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (MonoBehaviour mb in running.ToArray())
			{
				if (mb.destroyed) { mb.coroutines.Clear(); continue; }
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (!co.done && Ready(co)) Step(co);
				mb.coroutines.RemoveAll(c => c.done);
			}
			running.RemoveAll(mb => mb.coroutines.Count == 0);
		}

		internal static void AddInvoke(MonoBehaviour mb, string methodName, float delay)
		{
			MethodInfo m = Messages.Find(mb.GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { owner = mb, method = m, at = time + delay });
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (time < inv.at - Slack) continue;
				invokes.Remove(inv);
				Messages.Invoke(inv.owner, inv.method, null);
			}
		}

		static void ProcessDestroys()
		{
			for (int round = 0; round < 100; round++)
			{
				List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(kv => kv.Value <= time + Slack);
				if (due.Count == 0) return;
				destroyQueue.RemoveAll(kv => kv.Value <= time + Slack);
				foreach (KeyValuePair<Object, double> kv in due)
					if (!kv.Key.destroyed) DestroyNow(kv.Key);
			}
		}

		static void Compact()
		{
			objects.RemoveAll(g =>
			{
				if (g.live && !g.destroyed) return false;
				g.listed = false;
				return true;
			});
			Collider.all.RemoveAll(c => c.destroyed);
			Rigidbody.all.RemoveAll(c => c.destroyed);
			Camera.all.RemoveAll(c => c.destroyed);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool old = makingPrefab;
			makingPrefab = true;
			GameObject root;
			try { root = CopyTree(src, null, map); }
			finally { makingPrefab = old; }
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				Component from = kv.Key as Component;
				if (from == null || from is Transform) continue;
				Component to = (Component)kv.Value;
				CopyFields(from, to, map);
				to.OnCopied();
				FillCollections(to);
			}
			root.name = src.name + "(Clone)";
			Transform rt = root.transform;
			if (placed) { rt.lp = position; rt.lr = rotation.Normalized(); }
			else { rt.lp = src.transform.position; rt.lr = src.transform.rotation; }
			MakeLive(root);
			if (root.activeInHierarchy) Activate(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.activeSelfField = src.activeSelfField;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.lp = src.transform.lp;
			g.transform.lr = src.transform.lr;
			g.transform.ls = src.transform.ls;
			if (parent != null)
			{
				g.transform.parentField = parent;
				parent.children.Add(g.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.go = g;
				g.components.Add(d);
				map[c] = d;
			}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CopyTree(child.go, g.transform, map);
			return g;
		}

		// The fields a copy takes: all instance fields of the script and its bases, not the engine's bookkeeping.
		static FieldInfo[] CopyFieldsOf(Type type)
		{
			FieldInfo[] fields;
			if (copyFields.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!(f.IsInitOnly && f.DeclaringType.Assembly == typeof(Object).Assembly)) list.Add(f);
			}
			fields = list.ToArray();
			copyFields[type] = fields;
			return fields;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Private and non-serialized fields are copied too, so a clone starts with the copied
			// script's runtime state. A Dictionary, or any object that is neither a List nor an
			// array, stays shared by reference, because Remap returns it as it is. Unity's
			// Instantiate copies only serialized fields and gives the rest their initial values.
			foreach (FieldInfo f in CopyFieldsOf(from.GetType()))
				f.SetValue(to, Remap(f.GetValue(from), map));
		}

		// References into the copied tree point at the copies; lists and arrays are new ones.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array a = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) a.SetValue(Remap(array.GetValue(i), map), i);
				return a;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value) list.Add(Remap(e, map));
				return list;
			}
			return value;
		}

		// As Unity's serializer: null public or [SerializeField] array and List fields of scripts get empty ones.
		static void FillCollections(Component c)
		{
			Type type = c.GetType();
			FieldInfo[] fields;
			if (!collectionFields.TryGetValue(type, out fields))
			{
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
						Type ft = f.FieldType;
						if ((ft.IsArray && ft.GetArrayRank() == 1) || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))) list.Add(f);
					}
				fields = list.ToArray();
				collectionFields[type] = fields;
			}
			foreach (FieldInfo f in fields)
			{
				if (f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
			}
		}
	}
}
