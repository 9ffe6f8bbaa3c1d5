// Stand-in for the iTween plug-in: move, rotate, scale and punch tweens run as a component on scaled time, with oncomplete sent by name.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		elastic, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	public static class Defaults { public static EaseType easeType = EaseType.easeOutExpo; }

	enum Kind { Move, Rotate, Scale, Punch }
	Kind kind;
	Vector3 from, to;
	float time, delay, elapsed;
	bool begun, stopped;
	EaseType ease;
	string oncomplete;
	GameObject oncompleteTarget;
	object oncompleteParams;

	public static void MoveTo(GameObject go, Vector3 position, float time) { MoveTo(go, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject go, Hashtable args) { Launch(go, Kind.Move, args, t => t.position, false); }
	public static void MoveFrom(GameObject go, Vector3 position, float time) { MoveFrom(go, Hash("position", position, "time", time)); }
	public static void MoveFrom(GameObject go, Hashtable args) { Launch(go, Kind.Move, args, t => t.position, true); }
	public static void MoveBy(GameObject go, Vector3 amount, float time)
	{
		// Adds the amount along world axes, while iTween's MoveBy moves in the object's own space
		// by default, so the results differ once the object is rotated.
		MoveTo(go, Hash("position", go.transform.position + amount, "time", time));
	}
	public static void RotateTo(GameObject go, Hashtable args) { Launch(go, Kind.Rotate, args, t => t.eulerAngles, false); }
	public static void RotateFrom(GameObject go, Vector3 rotation, float time) { Launch(go, Kind.Rotate, Hash("rotation", rotation, "time", time), t => t.eulerAngles, true); }
	public static void ScaleTo(GameObject go, Vector3 scale, float time) { Launch(go, Kind.Scale, Hash("scale", scale, "time", time), t => t.localScale, false); }
	public static void ScaleFrom(GameObject go, Vector3 scale, float time) { Launch(go, Kind.Scale, Hash("scale", scale, "time", time), t => t.localScale, true); }
	public static void PunchScale(GameObject go, Vector3 amount, float time) { Launch(go, Kind.Punch, Hash("amount", amount, "time", time), t => t.localScale, false); }

	/// <summary>Stops the tweens on this object only, not on its children.</summary>
	public static void Stop(GameObject go)
	{
		foreach (var tw in go.GetComponents<iTween>()) { tw.stopped = true; Destroy(tw); }
	}

	static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float Num(Hashtable h, string key, float fallback) { return h.Contains(key) ? Convert.ToSingle(h[key]) : fallback; }

	static void Launch(GameObject go, Kind kind, Hashtable args, Func<Transform, Vector3> current, bool from)
	{
		if (go == null) return;
		foreach (var old in go.GetComponents<iTween>().Where(t => t.kind == kind && !t.stopped)) { old.stopped = true; Destroy(old); }
		var tw = go.AddComponent<iTween>();
		tw.kind = kind;
		// Besides the target keys, only time, delay, easetype and the oncomplete keys are read;
		// iTween's other arguments, such as speed, islocal, looptype, onstart and onupdate, are
		// ignored here.
		tw.time = Num(args, "time", 1f);
		tw.delay = Num(args, "delay", 0f);
		var e = args["easetype"];
		tw.ease = e is EaseType et ? et : e is string s ? (EaseType)Enum.Parse(typeof(EaseType), s) : Defaults.easeType;
		tw.oncomplete = args["oncomplete"] as string;
		tw.oncompleteTarget = args["oncompletetarget"] as GameObject ?? go;
		tw.oncompleteParams = args["oncompleteparams"];
		var here = current(go.transform);
		var target = here;
		string key = kind == Kind.Move ? "position" : kind == Kind.Rotate ? "rotation" : kind == Kind.Scale ? "scale" : "amount";
		if (args[key] is Vector3 v) target = v;
		else if (args[key] is Transform tr) target = current(tr);
		else if (kind != Kind.Punch)
		{
			target = new Vector3(Num(args, "x", here.x), Num(args, "y", here.y), Num(args, "z", here.z));
		}
		if (from)
		{
			tw.to = here; tw.from = target;
			tw.Apply(0f);
			tw.begun = true;
		}
		else tw.to = target;
	}

	static float Curve(EaseType e, float t)
	{
		string n = e.ToString();
		// Every ease type falls to smoothstep, quadratic in, quadratic out or linear, with spring,
		// bounce and elastic as quadratic out; iTween gives each ease type its own curve.
		if (n.StartsWith("easeInOut")) return t * t * (3 - 2 * t);
		if (n.StartsWith("easeIn")) return t * t;
		if (n.StartsWith("easeOut") || e == EaseType.spring || e == EaseType.bounce || e == EaseType.elastic) return 1 - (1 - t) * (1 - t);
		return t;
	}

	/// <summary>Angles take the shorter way round, as the plug-in's rotations do.</summary>
	static float Clerp(float a, float b, float t)
	{
		float d = b - a;
		if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
		return a + d * t;
	}

	void Apply(float t)
	{
		var tr = transform;
		switch (kind)
		{
			case Kind.Move: tr.position = from + (to - from) * Curve(ease, t); break;
			case Kind.Scale: tr.localScale = from + (to - from) * Curve(ease, t); break;
			case Kind.Rotate:
				float c = Curve(ease, t);
				tr.eulerAngles = new Vector3(Clerp(from.x, to.x, c), Clerp(from.y, to.y, c), Clerp(from.z, to.z, c));
				break;
			case Kind.Punch:
				tr.localScale = from + to * (Mathf.Sin(t * Mathf.PI * 4) * (1 - t));
				break;
		}
	}

	void Update()
	{
		if (stopped) return;
		if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; }
		if (!begun)
		{
			begun = true;
			from = kind == Kind.Move ? transform.position : kind == Kind.Rotate ? transform.eulerAngles : transform.localScale;
		}
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1f : Mathf.Clamp01(elapsed / time);
		Apply(t);
		if (t < 1f) return;
		stopped = true;
		Destroy(this);
		if (oncomplete != null && oncompleteTarget)
			oncompleteTarget.SendMessage(oncomplete, oncompleteParams, SendMessageOptions.DontRequireReceiver);
	}
}
