// Replacement for the iTween tweening library: the calls, Hash keys and callbacks the game scripts use.
using System.Collections;
using UnityEngine;

/// One running tween, added as a script to the object it animates; the statics start them.
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these five ease types exist here, against the real iTween's much longer list. An
	/// easetype string naming any other type fails TryParse in EaseOf and gives easeOutExpo.
	/// </summary>
	public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutExpo }

	enum Kind { Value, Value2, Move, Path, Rotate, Fade }

	static GameObject fade;

	Hashtable args;
	Kind kind;
	EaseType ease;
	bool local, started, done;
	float delay, duration, speed, clock;
	Vector3 from, to;
	Vector3[] path;
	GUITexture tex;

	// ---- Static API ----

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		// An odd argument count silently drops the last key here, where the real iTween logs an
		// error and returns null.
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		bool vec = args["to"] is Vector2 || args["from"] is Vector2;
		iTween t = Add(target, args, vec ? Kind.Value2 : Kind.Value);
		if (t == null)
			return;
		t.from = V(args["from"]);
		t.to = V(args["to"]);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Add(target, args, args.ContainsKey("path") ? Kind.Path : Kind.Move);
		if (t != null)
			t.to = V(args["position"]);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween t = Add(target, args, Kind.Rotate);
		if (t != null)
			t.to = V(args["rotation"]);
	}

	public static GameObject CameraFadeAdd()
	{
		if (fade)
			return fade;
		fade = new GameObject("iTween Camera Fade");
		fade.AddComponent<GUITexture>().color = new Color(0, 0, 0, 0);
		return fade;
	}

	public static void CameraFadeTo(Hashtable args)
	{
		iTween t = Add(CameraFadeAdd(), args, Kind.Fade);
		t.to = new Vector3(F(args["amount"], 1), 0, 0);
	}

	public static void CameraFadeFrom(Hashtable args)
	{
		iTween t = Add(CameraFadeAdd(), args, Kind.Fade);
		t.to = new Vector3(t.tex.color.a, 0, 0);
		t.from = new Vector3(F(args["amount"], 1), 0, 0);
		t.SetAlpha(t.from.x);
		t.started = true;
	}

	public static void CameraFadeDestroy()
	{
		if (fade)
			Destroy(fade);
		fade = null;
	}

	public static int Count(GameObject target)
	{
		int n = 0;
		foreach (iTween t in target.GetComponentsInChildren<iTween>())
			if (t.gameObject == target && !t.done)
				n++;
		return n;
	}

	public static Vector2 Vector2Update(Vector2 current, Vector2 target, float speed)
	{
		return current + (target - current) * speed * Time.deltaTime;
	}

	static iTween Add(GameObject target, Hashtable args, Kind kind)
	{
		if (!target)
			return null;
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.kind = kind;
		t.ease = EaseOf(args["easetype"]);
		t.local = args["islocal"] is bool && (bool)args["islocal"];
		t.delay = F(args["delay"], 0);
		t.duration = F(args["time"], 1);
		t.speed = F(args["speed"], 0);
		if (kind == Kind.Fade)
			t.tex = target.GetComponent<GUITexture>();
		return t;
	}

	// Numbers of any kind (float, int, double) as float; a missing value gives def.
	static float F(object o, float def)
	{
		return o == null ? def : System.Convert.ToSingle(o);
	}

	static Vector3 V(object o)
	{
		if (o is Vector3)
			return (Vector3)o;
		if (o is Vector2)
			return (Vector2)o;
		return new Vector3(F(o, 0), 0, 0);
	}

	static EaseType EaseOf(object o)
	{
		EaseType e;
		if (o is EaseType)
			return (EaseType)o;
		if (o is string && System.Enum.TryParse((string)o, true, out e))
			return e;
		return EaseType.easeOutExpo;
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case EaseType.easeInOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
			default: return t >= 1 ? 1 : 1 - (float)System.Math.Pow(2, -10 * t);
		}
	}

	// Shortest signed turn from a to b, in -180..180 degrees.
	static float Turn(float a, float b)
	{
		float d = (b - a) % 360;
		return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
	}

	// ---- The running tween ----

	Vector3 Turns()
	{
		return new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
	}

	void Update()
	{
		if (done)
			return;
		clock += Time.deltaTime;
		if (clock < delay)
			return;
		if (!started)
			Begin();
		started = true;
		float t = duration > 0 ? Mathf.Clamp01((clock - Mathf.Max(delay, 0)) / duration) : 1;
		Apply(t >= 1 ? 1 : Ease(ease, t), t >= 1);
		if (t < 1)
			return;
		done = true;
		Send("oncomplete", null, "oncompletetarget");
		Destroy(this);
	}

	// Takes the start values once the delay is over; "speed" turns the distance into a duration.
	void Begin()
	{
		if (kind == Kind.Move)
			from = Position();
		else if (kind == Kind.Rotate)
			from = local ? transform.localEulerAngles : transform.eulerAngles;
		else if (kind == Kind.Fade)
			from = new Vector3(tex ? tex.color.a : 0, 0, 0);
		float dist = (kind == Kind.Rotate ? Turns() : to - from).magnitude;
		if (kind == Kind.Path)
		{
			Vector3[] nodes = args["path"] as Vector3[] ?? new Vector3[0];
			path = new Vector3[nodes.Length + 1];
			path[0] = Position();
			nodes.CopyTo(path, 1);
			dist = 0;
			for (int i = 1; i < path.Length; i++)
				dist += (path[i] - path[i - 1]).magnitude;
		}
		if (speed > 0)
			duration = dist / speed;
	}

	void Apply(float e, bool end)
	{
		Vector3 v = end ? to : from + (to - from) * e;
		switch (kind)
		{
			case Kind.Value: Send("onupdate", v.x, "onupdatetarget"); break;
			case Kind.Value2: Send("onupdate", new Vector2(v.x, v.y), "onupdatetarget"); break;
			case Kind.Move: SetPosition(v); break;
			case Kind.Path: SetPosition(PathAt(e)); break;
			case Kind.Fade: SetAlpha(v.x); break;
			case Kind.Rotate:
				if (!end)
					v = from + Turns() * e;
				if (local)
					transform.localEulerAngles = v;
				else
					transform.eulerAngles = v;
				break;
		}
	}

	// The point at fraction e of the polyline's length.
	Vector3 PathAt(float e)
	{
		if (e >= 1)
			return path[path.Length - 1];
		float total = 0;
		for (int i = 1; i < path.Length; i++)
			total += (path[i] - path[i - 1]).magnitude;
		float s = e * total;
		for (int i = 1; i < path.Length; i++)
		{
			float d = (path[i] - path[i - 1]).magnitude;
			if (s <= d || i == path.Length - 1)
				return d > 0 ? path[i - 1] + (path[i] - path[i - 1]) * Mathf.Min(s / d, 1) : path[i];
			s -= d;
		}
		return path[path.Length - 1];
	}

	Vector3 Position()
	{
		return local ? transform.localPosition : transform.position;
	}

	void SetPosition(Vector3 p)
	{
		if (local)
			transform.localPosition = p;
		else
			transform.position = p;
	}

	void SetAlpha(float a)
	{
		if (!tex)
			return;
		Color c = tex.color;
		tex.color = new Color(c.r, c.g, c.b, a);
	}

	// A callback by SendMessage to the object given under targetKey, else to this one.
	void Send(string key, object arg, string targetKey)
	{
		string method = args[key] as string;
		GameObject receiver = args[targetKey] as GameObject ?? gameObject;
		if (method != null && receiver)
			receiver.SendMessage(method, arg);
	}
}
