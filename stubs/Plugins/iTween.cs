// Stand-in for the iTween plug-in (tweens). Not iTween's code; written from the game's calls.
// Each tween is an iTween component on the tweened object, driven by its Update with Time.deltaTime.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// This stub knows only these seven ease types; the iTween plug-in has many more, such as the
	/// easeIn and spring kinds.
	/// </summary>
	public enum EaseType { linear, easeOutQuad, easeOutCubic, easeInOutSine, easeOutBack, easeOutBounce, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	// The game's names for the argument keys.
	public static class PARAM_LIST
	{
		public const string X = "x", Y = "y", Z = "z", TIME = "time", DELAY = "delay", IS_LOCAL = "islocal";
		public const string EASE_TYPE = "easetype", LOOP_TYPE = "looptype", COLOR = "color";
	}

	enum Kind { Move, Scale, Rotate, Color, Shake, Punch }
	enum Mode { To, From, Add }

	Kind kind;
	Mode mode;
	float time = 1f, delay, elapsed, wait;
	bool local, running, stopped, reverse;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;
	bool hasX, hasY, hasZ;
	Vector3 amount, from, to;
	Color colorFrom, colorTo;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// Here an odd count is logged and the table still holds the complete pairs, whereas
		// iTween's own Hash logs and returns null.
		if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: odd number of arguments");
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, Mode.To); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, Mode.From); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, Mode.To); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, Mode.From); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, Mode.To); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, Mode.From); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, Mode.Add); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, Mode.To); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake, Mode.Add); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, Mode.Add); }

	// Stops every tween on the object, waiting ones included; values stay where they are.
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Finish();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, Mode mode)
	{
		if (target == null || args == null) return;
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.mode = mode;
		if (a.ContainsKey("time")) t.time = Math.Max(0f, Num(a["time"]));
		if (a.ContainsKey("delay")) t.delay = Math.Max(0f, Num(a["delay"]));
		if (a.ContainsKey("islocal")) t.local = Convert.ToBoolean(a["islocal"], CultureInfo.InvariantCulture);
		if (a.ContainsKey("easetype")) t.ease = Parse<EaseType>(a["easetype"]);
		if (a.ContainsKey("looptype")) t.loop = Parse<LoopType>(a["looptype"]);
		t.hasX = a.ContainsKey("x"); t.hasY = a.ContainsKey("y"); t.hasZ = a.ContainsKey("z");
		t.amount = new Vector3(t.hasX ? Num(a["x"]) : 0f, t.hasY ? Num(a["y"]) : 0f, t.hasZ ? Num(a["z"]) : 0f);
		if (a.ContainsKey("color")) t.colorTo = (Color)a["color"];
		else if (kind == Kind.Color) t.colorTo = t.GetColor();
		if (kind == Kind.Move && a.ContainsKey("path")) t.path = PathPoints(a["path"]);
		if (mode == Mode.From)
		{
			// The given value at once, then back to where the object was.
			Vector3 now = t.Get();
			t.from = t.Merge(now);
			t.Set(t.from);
			t.amount = now;
			t.hasX = t.hasY = t.hasZ = true;
		}
		t.wait = t.delay;
		if (t.wait <= 0f)
		{
			t.Begin();
			if (t.time <= 0f) t.Step(0f);
		}
	}

	static float Num(object o) { return Convert.ToSingle(o, CultureInfo.InvariantCulture); }

	static T Parse<T>(object o) where T : struct
	{
		if (o is T) return (T)o;
		T v;
		if (Enum.TryParse(o.ToString(), true, out v)) return v;
		Debug.LogError("iTween: unknown " + typeof(T).Name + " " + o);
		return default(T);
	}

	static Vector3[] PathPoints(object o)
	{
		Vector3[] v = o as Vector3[];
		return v == null ? null : (Vector3[])v.Clone();
	}

	Vector3 Merge(Vector3 now)
	{
		return new Vector3(hasX ? amount.x : now.x, hasY ? amount.y : now.y, hasZ ? amount.z : now.z);
	}

	// Starts the tween proper: takes the start values and ends running tweens of the same kind.
	void Begin()
	{
		running = true;
		foreach (iTween o in gameObject.GetComponents<iTween>())
			if (o != this && o.running && !o.stopped && o.kind == kind) o.Finish();
		if (kind == Kind.Color) { colorFrom = GetColor(); return; }
		if (mode != Mode.From) from = Get();
		if (kind == Kind.Shake || kind == Kind.Punch) to = from;
		else if (mode == Mode.Add) to = from + amount;
		else if (path != null && path.Length > 0) to = path[path.Length - 1];
		else to = Merge(from);
	}

	void Update()
	{
		if (stopped) return;
		float dt = Time.deltaTime;
		if (!running)
		{
			wait -= dt;
			if (wait > 0f) return;
			Begin();
			dt = -wait;
		}
		Step(dt);
	}

	void Step(float dt)
	{
		if (wait > 0f)
		{
			// Waiting again before the next round of a loop.
			wait -= dt;
			if (wait > 0f) return;
			dt = -wait;
		}
		elapsed += dt;
		if (time > 0f && elapsed < time) { Apply(elapsed / time); return; }
		Apply(1f);
		if (loop == LoopType.none) { Finish(); return; }
		elapsed = time > 0f ? Math.Min(elapsed - time, time) : 0f;
		if (loop == LoopType.pingPong) reverse = !reverse;
		wait = delay;
		if (time <= 0f && wait <= 0f) wait = 0.0001f;
	}

	void Apply(float p)
	{
		float r = reverse ? 1f - p : p;
		if (kind == Kind.Shake)
		{
			Vector3 o = p >= 1f ? Vector3.zero : new Vector3(Jitter(amount.x, p), Jitter(amount.y, p), Jitter(amount.z, p));
			Set(from + o);
			return;
		}
		if (kind == Kind.Punch)
		{
			float s = p >= 1f ? 0f : Mathf.Sin(p * Mathf.PI * 4f) * (1f - p);
			Set(from + amount * s);
			return;
		}
		float e = r >= 1f ? 1f : r <= 0f ? 0f : Ease(ease, r);
		// e may overshoot on the way (easeOutBack); the ends are exact.
		if (kind == Kind.Color)
		{
			SetColor(r >= 1f ? colorTo : r <= 0f ? colorFrom : new Color(Lerp(colorFrom.r, colorTo.r, e), Lerp(colorFrom.g, colorTo.g, e), Lerp(colorFrom.b, colorTo.b, e), Lerp(colorFrom.a, colorTo.a, e)));
			return;
		}
		// This stub moves along straight segments between the path points, while iTween's MoveTo
		// with a path follows a curve through them.
		if (path != null && path.Length > 0) { Set(r <= 0f ? from : OnPath(e)); return; }
		Set(r >= 1f ? to : r <= 0f ? from : new Vector3(Lerp(from.x, to.x, e), Lerp(from.y, to.y, e), Lerp(from.z, to.z, e)));
	}

	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

	static float Jitter(float a, float p) { return a == 0f ? 0f : UnityEngine.Random.Range(-a, a) * (1f - p); }

	// The point at fraction f of the way along the polyline from the start through the path points.
	Vector3 OnPath(float f)
	{
		if (f >= 1f) return path[path.Length - 1];
		float total = 0f;
		Vector3 prev = from;
		foreach (Vector3 q in path) { total += Vector3.Distance(prev, q); prev = q; }
		if (total <= 0f) return path[path.Length - 1];
		float d = Math.Max(0f, f) * total;
		prev = from;
		foreach (Vector3 q in path)
		{
			float len = Vector3.Distance(prev, q);
			if (d <= len && len > 0f) return prev + (q - prev) * (d / len);
			d -= len;
			prev = q;
		}
		return path[path.Length - 1];
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case EaseType.easeOutCubic: { float u = 1f - t; return 1f - u * u * u; }
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
			case EaseType.easeOutBack: { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f) return 7.5625f * t * t;
				if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}

	Vector3 Get()
	{
		switch (kind)
		{
			case Kind.Move: return local ? transform.localPosition : transform.position;
			case Kind.Scale: return transform.localScale;
			default: return local ? transform.localEulerAngles : transform.eulerAngles;
		}
	}

	void Set(Vector3 v)
	{
		switch (kind)
		{
			case Kind.Move: if (local) transform.localPosition = v; else transform.position = v; break;
			case Kind.Scale: transform.localScale = v; break;
			default: if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
		}
	}

	// The colour of whatever the object shows: a tk2d sprite, a tk2d text, a text mesh or its renderer's material.
	Color GetColor()
	{
		tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
		if (s != null) return s.color;
		tk2dTextMesh tt = GetComponent<tk2dTextMesh>();
		if (tt != null) return tt.color;
		TextMesh tm = GetComponent<TextMesh>();
		if (tm != null) return tm.color;
		Renderer r = GetComponent<Renderer>();
		if (r != null && r.material != null) return r.material.color;
		return Color.white;
	}

	void SetColor(Color c)
	{
		// tk2d sprites and text are coloured directly here; iTween itself knows nothing of tk2d
		// and colours a renderer through its material.
		tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
		if (s != null) { s.color = c; return; }
		tk2dTextMesh tt = GetComponent<tk2dTextMesh>();
		if (tt != null) { tt.color = c; return; }
		TextMesh tm = GetComponent<TextMesh>();
		if (tm != null) { tm.color = c; return; }
		Renderer r = GetComponent<Renderer>();
		if (r != null && r.material != null) r.material.color = c;
	}

	void Finish()
	{
		if (stopped) return;
		stopped = true;
		Destroy(this);
	}
}
