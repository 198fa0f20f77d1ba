// Stand-in for the iTween plug-in, written from the game's callers: Hash, MoveTo, MoveBy, RotateTo,
// RotateBy, ScaleFrom, ShakePosition, FadeFrom, ColorFrom, ColorTo. Each call adds a tween to the
// target that, from the next frame and after "delay" seconds, moves, turns or scales it linearly
// over "time" seconds (1 by default), in local space with "islocal", then sends "oncomplete" to the
// tweened object. A new move, turn or scale replaces the one of its kind running on that object.
// Keys are read whatever their case, numbers whatever their type. Colour and fade tweens keep the
// final state only; a shake jitters, shrinking, and comes back to where it started.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour, Engine.ITicking
{
	string kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	bool local, begun, stopped;
	int madeIn;
	Vector3 start, end, applied;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Add(target, "moveby", args); }
	public static void MoveBy(GameObject target, Vector3 amount, float time) { Add(target, "moveby", Hash("amount", amount, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, "rotate", args); }

	// The amount counts whole turns.
	public static void RotateBy(GameObject target, Vector3 amount, float time) { Add(target, "rotateby", Hash("amount", amount * 360f, "time", time)); }

	// Takes the given scale at once and grows back to the scale it had.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 had = target.transform.localScale;
		target.transform.localScale = scale;
		Add(target, "scale", Hash("amount", had, "time", time));
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Add(target, "shake", Hash("amount", amount, "time", time)); }
	public static void FadeFrom(GameObject target, float alpha, float time) { Add(target, "color", Hash("time", time)); }
	public static void ColorFrom(GameObject target, Color color, float time) { Add(target, "color", Hash("time", time)); }
	public static void ColorTo(GameObject target, Color color, float time) { Add(target, "color", Hash("color", color, "time", time)); }

	static void Add(GameObject target, string kind, Hashtable args)
	{
		if (kind == "move" || kind == "rotate" || kind == "scale")
			foreach (Component c in target.components)
			{
				iTween old = c as iTween;
				if (old != null && old.kind == kind) old.Stop();
			}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.madeIn = Engine.FrameCount;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		tween.local = args.Contains("islocal") && (bool)args["islocal"];
	}

	void Stop()
	{
		stopped = true;
		Destroy(this);
	}

	// The x, y and z keys over a starting value.
	Vector3 Keys(Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	Vector3 Amount { get { return args.Contains("amount") ? (Vector3)args["amount"] : Keys(Vector3.zero); } }

	void Begin()
	{
		begun = true;
		switch (kind)
		{
		case "move": case "shake": start = local ? transform.localPosition : transform.position; break;
		case "rotate": start = local ? transform.localEulerAngles : transform.rotation.eulerAngles; break;
		case "scale": start = transform.localScale; break;
		}
		end = kind == "move" || kind == "rotate" ? Keys(start) : Amount;
		if (kind == "rotate")
			for (int i = 0; i < 3; i++)
			{
				float d = ((Get(end, i) - Get(start, i)) % 360f + 540f) % 360f - 180f;
				end = Set(end, i, Get(start, i) + d);
			}
	}

	static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	static Vector3 Set(Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; return v; }
	static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

	void Apply(float f)
	{
		Vector3 now = Lerp(start, end, f);
		switch (kind)
		{
		case "move": if (local) transform.localPosition = now; else transform.position = now; break;
		case "rotate": if (local) transform.localEulerAngles = now; else transform.rotation = Quaternion.Euler(now.x, now.y, now.z); break;
		case "scale": transform.localScale = now; break;
		case "moveby": transform.Translate(end * f - applied); applied = end * f; break;
		case "rotateby":
			Vector3 turn = end * f - applied;
			transform.Rotate(turn.x, turn.y, turn.z);
			applied = end * f;
			break;
		case "shake":
			Vector3 offset = end * ((1f - f) * (Engine.FrameCount % 2 == 0 ? 1f : -1f));
			if (local) transform.localPosition = start + offset; else transform.position = start + offset;
			break;
		case "color":
			if (f >= 1f && args.Contains("color")) gameObject.renderer.material.color = (Color)args["color"];
			break;
		}
	}

	void Engine.ITicking.Tick()
	{
		if (stopped || !enabled || Engine.FrameCount == madeIn) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float f = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		Apply(f);
		if (f < 1f) return;
		Stop();
		if (args.Contains("oncomplete")) gameObject.SendMessage((string)args["oncomplete"]);
	}
}
