// Stand-in for UnityEngine (Unity 4): Time, Input, KeyCode, PlayerPrefs, Application, Screen, Debug, WWW, Resources.
// Not Unity's code; written from the game's calls. The host side (EngineHost) feeds them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public const float step = 0.02f;

		// In FixedUpdate the fixed step; elsewhere one frame (0.02 s) of scaled time.
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : (float)(step * Engine.timeScale); } }
		public static float fixedDeltaTime { get { return step; } }
		public static float time { get { return (float)Engine.time; } }
		public static int frameCount { get { return Engine.frame; } }

		public static float timeScale
		{
			get { return Engine.timeScale; }
			set { Engine.timeScale = Math.Max(0f, value); }
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Menu = 319
	}

	public static class Input
	{
		enum Kind { Down, Move, Up }

		struct MouseEvent
		{
			public Kind kind;
			public Vector3 pos;
		}

		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly Queue<MouseEvent> mouseEvents = new Queue<MouseEvent>();
		static bool mouseHeld, mouseDown, mouseUp;
		static Vector3 mousePos;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>
		/// Only button 0 is tracked in this stub, so any other button reads as never held, pressed
		/// or released.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static Vector3 mousePosition { get { return mousePos; } }

		internal static void PressKey(KeyCode key) { pendingKeys.Add(key); }

		internal static void Mouse(int kind, float x, float y)
		{
			mouseEvents.Enqueue(new MouseEvent { kind = (Kind)kind, pos = new Vector3(x, y, 0f) });
		}

		// The state one frame sees: keys pressed since the last frame are down (and released the frame after);
		// the mouse events queued by the host side are taken in order, one a frame.
		internal static void BeginFrame()
		{
			up.Clear();
			up.UnionWith(held);
			held.Clear();
			down.Clear();
			foreach (KeyCode k in pendingKeys) { down.Add(k); held.Add(k); up.Remove(k); }
			pendingKeys.Clear();
			mouseDown = mouseUp = false;
			if (mouseEvents.Count > 0)
			{
				MouseEvent e = mouseEvents.Dequeue();
				mousePos = e.pos;
				if (e.kind == Kind.Down) { mouseDown = true; mouseHeld = true; }
				else if (e.kind == Kind.Up) { mouseUp = true; mouseHeld = false; }
			}
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); pendingKeys.Clear(); mouseEvents.Clear();
			mouseHeld = mouseDown = mouseUp = false;
			mousePos = Vector3.zero;
		}
	}

	// Kept in memory as text; Save writes `key=value` lines to EngineHost.PrefsPath when it is set.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public static int GetInt(string key) { return GetInt(key, 0); }

		/// <summary>
		/// A value is read by parsing whatever text is stored, so a key set with SetString("5")
		/// gives 5 here. Unity keeps int and string prefs apart and would give the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string s;
			return values.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }

		public static void Save()
		{
			string path = EngineHost.PrefsPath;
			if (string.IsNullOrEmpty(path)) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in values) sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		internal static void Load(string path)
		{
			values.Clear();
			foreach (string line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
			}
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	public static class Application
	{
		public static RuntimePlatform platform { get { return EngineHost.Platform; } }
		public static SystemLanguage systemLanguage { get { return EngineHost.Language; } }
		/// <summary>
		/// The frame rate is only stored in this stub; nothing here paces frames by it, as Unity
		/// does.
		/// </summary>
		public static int targetFrameRate { get; set; }

		// The scene loads at the end of the current frame.
		public static void LoadLevel(string name)
		{
			Engine.Write("LoadLevel " + name);
			Engine.pendingLevel = name;
		}

		/// <summary>
		/// OpenURL only writes a line and opens nothing. Quit below likewise only writes, and
		/// frames keep running, where Unity would open the page or close the player.
		/// </summary>
		public static void OpenURL(string url) { Engine.Write("OpenURL " + url); }

		public static void Quit() { Engine.Write("Quit"); }

		// A licence check; the stand-in has no licence to give.
		public static bool HasProLicense() { return false; }
	}

	public static class Screen
	{
		internal static int w = 1334, h = 750;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		/// <summary>
		/// These settings are only stored in this stub. Setting orientation rotates nothing and
		/// leaves width and height unchanged, unlike Unity on a device.
		/// </summary>
		public static ScreenOrientation orientation { get; set; }

		internal static void Reset()
		{
			w = 1334; h = 750;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = false;
			orientation = ScreenOrientation.Unknown;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(Text(message)); }
		public static void LogError(object message) { Engine.Write("Error: " + Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			byte[] bytes = e.GetBytes(s);
			return Encoding.ASCII.GetString(WebUtility.UrlEncodeToBytes(bytes, 0, bytes.Length));
		}
	}

	// The game's art, sounds and level prefabs are not part of the project: a load gives a blank placeholder
	// named after the asset (the path's last part), or what the host side registered for its folder, the same one for the same path.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type)
		{
			if (type == null) type = typeof(Object);
			string key = path + "|" + type.FullName;
			Object o;
			if (loaded.TryGetValue(key, out o) && o) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Object))
			{
				GameObject prefab = EngineHost.Asset(path) ?? Engine.NewPrefab(name);
				o = prefab;
				if (typeof(Component).IsAssignableFrom(type))
					o = prefab.GetComponent(type) ?? prefab.AddComponent(type);
			}
			else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
			{
				o = (Object)Activator.CreateInstance(type);
				o.name = name;
			}
			else return null;
			loaded[key] = o;
			return o;
		}
	}
}
