// Stand-in for the iTween library: each tween is a component on its target, advanced in Update.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Rotate, Scale, Color, PunchScale, PunchPosition }

	Kind kind;
	Hashtable args;
	float time, elapsed;
	bool local, running;
	Vector3 from, to;
	Color fromColor, toColor;
	Material material;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		// An odd trailing argument is dropped silently here; iTween instead logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.PunchScale, args); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void PunchPosition(GameObject target, Vector3 amount, float time) { Launch(target, Kind.PunchPosition, Hash("amount", amount, "time", time)); }

	// The object jumps to the given scale at once and grows back to the scale it had.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 end = target.transform.localScale;
		target.transform.localScale = scale;
		ScaleTo(target, Hash("scale", end, "time", time));
	}

	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>())
			t.Halt();
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Only time, delay and islocal are read at launch, so keys that iTween also honours, such
		// as speed or looptype, have no effect here.
		t.time = t.Get("time", 1f);
		t.elapsed = -t.Get("delay", 0f);
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	void Halt()
	{
		enabled = false;
		Destroy(this);
	}

	float Get(string key, float value)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
	}

	Vector3 Target(string key, Vector3 current)
	{
		// Only a Vector3 value is accepted, and single-axis keys such as x or y are ignored;
		// iTween also takes a Transform here.
		return args.ContainsKey(key) ? (Vector3)args[key] : current;
	}

	static float Near(float from, float to)
	{
		float d = (to - from) % 360f;
		return from + (d > 180f ? d - 360f : d < -180f ? d + 360f : d);
	}

	// Starts after the delay: takes the current values as the start; a newer tween of the same kind replaces an older one.
	void Begin()
	{
		running = true;
		foreach (var other in GetComponents<iTween>())
			if (other != this && other.running && other.enabled && other.kind == kind)
				other.Halt();
		Transform tr = transform;
		switch (kind) {
		case Kind.Move:
			from = local ? tr.localPosition : tr.position;
			to = Target("position", from);
			break;
		case Kind.Rotate:
			from = (local ? tr.localRotation : tr.rotation).eulerAngles;
			to = Target("rotation", from);
			to = new Vector3(Near(from.x, to.x), Near(from.y, to.y), Near(from.z, to.z));
			break;
		case Kind.Scale:
			from = tr.localScale;
			to = Target("scale", from);
			break;
		case Kind.PunchScale:
		case Kind.PunchPosition:
			from = kind == Kind.PunchScale ? tr.localScale : tr.localPosition;
			to = (Vector3)args["amount"];
			break;
		case Kind.Color:
			var r = GetComponent<Renderer>();
			material = r != null ? r.material : null;
			if (material == null)
				break;
			fromColor = material.color;
			toColor = args.ContainsKey("color") ? (Color)args["color"] : fromColor;
			break;
		}
	}

	float Ease(float t)
	{
		// Every easetype that starts with easeIn, including the easeInOut ones, becomes a
		// quadratic ease-in, and all others become a quadratic ease-out, unlike iTween's separate
		// curves.
		string name = args.ContainsKey("easetype") ? args["easetype"].ToString() : "easeOutExpo";
		if (name.StartsWith("easeIn"))
			return t * t;
		return 1f - (1f - t) * (1f - t);
	}

	// A punch swings around the start and dies away, back at the start at the end.
	static float Punch(float t)
	{
		return t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
	}

	void Apply(float t)
	{
		float e = Ease(t);
		Transform tr = transform;
		switch (kind) {
		case Kind.Move:
			if (local) tr.localPosition = Vector3.Lerp(from, to, e);
			else tr.position = Vector3.Lerp(from, to, e);
			break;
		case Kind.Rotate:
			var q = Quaternion.Euler(Vector3.Lerp(from, to, e));
			if (local) tr.localRotation = q;
			else tr.rotation = q;
			break;
		case Kind.Scale:
			tr.localScale = Vector3.Lerp(from, to, e);
			break;
		case Kind.PunchScale:
			tr.localScale = from + to * Punch(t);
			break;
		case Kind.PunchPosition:
			tr.localPosition = from + to * Punch(t);
			break;
		case Kind.Color:
			if (material != null)
				material.color = Color.Lerp(fromColor, toColor, e);
			break;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < 0f)
			return;
		if (!running)
			Begin();
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(t);
		if (t < 1f)
			return;
		Halt();
		if (!args.ContainsKey("oncomplete"))
			return;
		var target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
	}
}
