// Stands in for iTween, the tweening library: one component per object runs its tweens on the scaled clock.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All of an object's tweens live in one component here, while iTween adds a component for each
/// tween.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeOutExpo, easeInBack, easeOutBack }

	class Tween
	{
		public string type, key;
		public Hashtable args;
		public Vector3 from, to;
		public float time, elapsed;
		public EaseType ease;
		public bool local, paused;
	}

	List<Tween> tweens = new List<Tween>();

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "moveto", "position", args, false);
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Launch(target, "movefrom", "position", args, true);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scaleto", "scale", args, false);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotateto", "rotation", args, false);
	}

	public static void Stop(GameObject target)
	{
		iTween runner = (iTween)target.GetComponent(typeof(iTween));
		if (runner != null)
			runner.tweens.Clear();
	}

	public static void Pause(GameObject target, string type)
	{
		Hold(target, type, true);
	}

	public static void Resume(GameObject target, string type)
	{
		Hold(target, type, false);
	}

	static void Hold(GameObject target, string type, bool paused)
	{
		iTween runner = (iTween)target.GetComponent(typeof(iTween));
		if (runner != null)
			foreach (Tween t in runner.tweens)
				if (t.type.StartsWith(type.ToLower()))
					t.paused = paused;
	}

	// A new tween takes over from a running one of the same kind (move, scale, rotate).
	static void Launch(GameObject target, string type, string key, Hashtable args, bool from)
	{
		iTween runner = (iTween)target.GetComponent(typeof(iTween));
		if (runner == null)
			runner = (iTween)target.AddComponent(typeof(iTween));
		// Arguments not read here, such as delay and looptype, are ignored, unlike iTween, which
		// honours them.
		Tween t = new Tween { type = type, key = key, args = args, local = Equals(args["islocal"], true) };
		// An ease type given as a string falls back to easeOutExpo here, while iTween also accepts
		// the type's name.
		t.ease = args["easetype"] as EaseType? ?? EaseType.easeOutExpo;
		t.from = runner.Get(t);
		t.to = (Vector3)args[key];
		if (from) {
			t.to = t.from;
			t.from = (Vector3)args[key];
			runner.Set(t, t.from);
		}
		if (key == "rotation")
			t.to = t.from + new Vector3(Turn(t.from.x, t.to.x), Turn(t.from.y, t.to.y), Turn(t.from.z, t.to.z));
		t.time = args.ContainsKey("speed") ? (t.to - t.from).magnitude / Convert.ToSingle(args["speed"]) : Convert.ToSingle(args["time"]);
		runner.tweens.RemoveAll(o => o.key == key);
		runner.tweens.Add(t);
	}

	static float Turn(float from, float to)
	{
		return ((to - from) % 360 + 540) % 360 - 180;
	}

	static float Ease(EaseType ease, float p)
	{
		const float s = 1.70158f;
		switch (ease) {
		case EaseType.linear: return p;
		case EaseType.easeInCubic: return p * p * p;
		case EaseType.easeInBack: return p * p * ((s + 1) * p - s);
		case EaseType.easeOutBack: p -= 1; return p * p * ((s + 1) * p + s) + 1;
		default: return 1 - (float)Math.Pow(2, -10 * p);
		}
	}

	Vector3 Get(Tween t)
	{
		if (t.key == "scale")
			return transform.localScale;
		if (t.key == "rotation")
			return t.local ? transform.localEulerAngles : transform.eulerAngles;
		return t.local ? transform.localPosition : transform.position;
	}

	void Set(Tween t, Vector3 value)
	{
		if (t.key == "scale")
			transform.localScale = value;
		else if (t.key == "rotation" && t.local)
			transform.localEulerAngles = value;
		else if (t.key == "rotation")
			transform.eulerAngles = value;
		else if (t.local)
			transform.localPosition = value;
		else
			transform.position = value;
	}

	// orienttopath turns the object's forward along the step it just made.
	void Orient(Tween t, Vector3 step)
	{
		if (step.magnitude == 0)
			return;
		Vector3 euler = new Vector3((float)(-Math.Atan2(step.y, Math.Sqrt(step.x * step.x + step.z * step.z)) * 180 / Math.PI), (float)(Math.Atan2(step.x, step.z) * 180 / Math.PI), 0);
		if (t.local)
			transform.localEulerAngles = euler;
		else
			transform.eulerAngles = euler;
	}

	void Update()
	{
		foreach (Tween t in tweens.ToArray()) {
			if (t.paused || !tweens.Contains(t))
				continue;
			t.elapsed += Time.deltaTime;
			float p = t.time > 0 ? Math.Min(t.elapsed / t.time, 1) : 1;
			Vector3 before = Get(t);
			Set(t, p < 1 ? t.from + (t.to - t.from) * Ease(t.ease, p) : t.to);
			if (Equals(t.args["orienttopath"], true))
				Orient(t, Get(t) - before);
			if (p < 1)
				continue;
			tweens.Remove(t);
			if (t.args.ContainsKey("oncomplete"))
				((GameObject)(t.args["oncompletetarget"] ?? gameObject)).SendMessage((string)t.args["oncomplete"], t.args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
