// Stand-in for the iTween plug-in (2.0.x), written from the game's callers: Hash, MoveTo, MoveBy,
// RotateTo, RotateBy, ScaleFrom, ShakePosition, FadeFrom, ColorFrom, ColorTo. Each call adds an
// iTween component to the target that runs, after the scripts' Update, for "time" seconds (1 by
// default) after "delay" seconds, linearly ("easetype" is not followed), then removes itself and
// sends "oncomplete" (with "oncompleteparams" if given) to "oncompletetarget" or the tweened object.
// Keys are case-blind and numbers may be ints, as in iTween. As in iTween a tween that starts on an
// object already running one of the same kind replaces it, or is dropped if it is the same tween.
// Colour and fade tweens keep only their final state (ColorTo sets the renderer's material colour).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour, Engine.ITicking
{
	static readonly List<iTween> live = new List<iTween>();

	Hashtable args;
	string type, method;
	float time = 1f, delay = 0f, waited = 0f, runningTime = 0f, percentage = 0f;
	bool isLocal, realTime, isRunning, waiting, disposed;
	int madeInFrame;
	Vector3 from, to, last;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) {
			Debug.Log("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable hashTable = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2) hashTable[args[i]] = args[i + 1];
		return hashTable;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }

	public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }

	// As in iTween, RotateBy's amount counts whole turns (1 = 360 degrees).
	public static void RotateBy(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "rotate", "by"); }

	// Takes the given scale at once and goes back to the scale it had.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 original = target.transform.localScale;
		target.transform.localScale = scale;
		Launch(target, Hash("scale", original, "time", time), "scale", "to");
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "shake", "position"); }

	// A fade or colour "from" ends where the object already is: nothing to keep.
	public static void FadeFrom(GameObject target, float alpha, float time) { Launch(target, Hash("alpha", alpha, "time", time), "color", "to"); }

	public static void ColorFrom(GameObject target, Color color, float time) { Launch(target, Hash("time", time), "color", "to"); }

	public static void ColorTo(GameObject target, Color color, float time) { Launch(target, Hash("color", color, "time", time), "color", "to"); }

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		args = CleanArgs(args);
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
		tween.method = method;
		tween.madeInFrame = Engine.FrameCount;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		live.Add(tween);
	}

	// Keys in lower case, ints and doubles as floats.
	static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry item in args) {
			object value = item.Value;
			if (value is int) value = (float)(int)value;
			else if (value is double) value = (float)(double)value;
			clean[item.Key.ToString().ToLower()] = value;
		}
		return clean;
	}

	float Delta() { return realTime ? UITweener.RealDelta() : Time.deltaTime; }

	// As in Unity, a tween made this frame starts on the next (its Start); one with a delay then
	// waits that long and takes its first step on the frame after.
	void Engine.ITicking.Tick()
	{
		if (disposed || !enabled || Engine.FrameCount == madeInFrame) return;
		float delta = Delta();
		if (!isRunning) {
			if (delay > 0f) {
				if (waiting) waited += delta; else waiting = true;
				if (waited < delay - 0.0001f) return;
				TweenStart();
				return;
			}
			TweenStart();
			if (!isRunning) return;
		}
		if (percentage < 1f) {
			Apply();
			runningTime += delta;
			percentage = time > 0f ? runningTime / time : 1f;
		} else TweenComplete();
	}

	void TweenStart()
	{
		if (ConflictCheck()) return;
		GenerateTargets();
		isRunning = true;
	}

	// True when this tween gave way to an identical one already running.
	bool ConflictCheck()
	{
		live.RemoveAll(t => t == null || t.disposed);
		foreach (iTween item in live.ToArray()) {
			if (item == this || item.gameObject != gameObject || !item.isRunning || item.type != type) continue;
			if (item.method != method) return false;
			if (!SameArgs(item.args, args)) { item.Dispose(); return false; }
			Dispose();
			return true;
		}
		return false;
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry item in b)
			if (!a.Contains(item.Key) || !Equals(a[item.Key], item.Value)) return false;
		return true;
	}

	Vector3 Axes(Vector3 v, float scale)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]) * scale;
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]) * scale;
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]) * scale;
		return v;
	}

	void GenerateTargets()
	{
		Transform t = transform;
		last = Vector3.zero;
		switch (type + method) {
		case "moveto":
			from = to = isLocal ? t.localPosition : t.position;
			if (args["position"] is Transform) to = ((Transform)args["position"]).position;
			else if (args["position"] is Vector3) to = (Vector3)args["position"];
			else to = Axes(to, 1f);
			break;
		case "moveby":
			from = Vector3.zero;
			to = args["amount"] is Vector3 ? (Vector3)args["amount"] : Axes(Vector3.zero, 1f);
			break;
		case "rotateto":
			from = to = isLocal ? t.localEulerAngles : t.rotation.eulerAngles;
			if (args["rotation"] is Transform) to = isLocal ? ((Transform)args["rotation"]).localEulerAngles : ((Transform)args["rotation"]).rotation.eulerAngles;
			else if (args["rotation"] is Vector3) to = (Vector3)args["rotation"];
			else to = Axes(to, 1f);
			to = new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
			break;
		case "rotateby":
			from = Vector3.zero;
			to = args["amount"] is Vector3 ? (Vector3)args["amount"] * 360f : Axes(Vector3.zero, 360f);
			break;
		case "scaleto":
			from = to = t.localScale;
			if (args["scale"] is Transform) to = ((Transform)args["scale"]).localScale;
			else if (args["scale"] is Vector3) to = (Vector3)args["scale"];
			else to = Axes(to, 1f);
			break;
		case "shakeposition":
			from = isLocal ? t.localPosition : t.position;
			to = args["amount"] is Vector3 ? (Vector3)args["amount"] : Axes(Vector3.zero, 1f);
			break;
		}
	}

	static float DeltaAngle(float current, float target)
	{
		float d = ((target - current) % 360f + 540f) % 360f - 180f;
		return d;
	}

	void Apply()
	{
		Transform t = transform;
		Vector3 now = from + (to - from) * percentage;
		if (percentage >= 1f) now = to;
		switch (type + method) {
		case "moveto":
			if (isLocal) t.localPosition = now; else t.position = now;
			break;
		case "moveby":
			t.Translate(now - last);
			last = now;
			break;
		case "rotateto":
			if (isLocal) t.localEulerAngles = now; else t.rotation = Quaternion.Euler(now.x, now.y, now.z);
			break;
		case "rotateby":
			Vector3 turn = now - last;
			t.Rotate(turn.x, turn.y, turn.z);
			last = now;
			break;
		case "scaleto":
			t.localScale = now;
			break;
		case "shakeposition":
			float left = 1f - percentage;
			Vector3 shake = new Vector3(UnityEngine.Random.Range(-to.x * left, to.x * left), UnityEngine.Random.Range(-to.y * left, to.y * left), UnityEngine.Random.Range(-to.z * left, to.z * left));
			if (isLocal) t.localPosition = from + shake; else t.position = from + shake;
			break;
		case "colorto":
			if (percentage >= 1f && args.Contains("color")) gameObject.renderer.material.color = (Color)args["color"];
			break;
		}
	}

	void TweenComplete()
	{
		isRunning = false;
		percentage = 1f;
		Apply();
		Dispose();
		if (!args.Contains("oncomplete")) return;
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		string name = (string)args["oncomplete"];
		if (args.Contains("oncompleteparams")) target.SendMessage(name, args["oncompleteparams"]);
		else target.SendMessage(name);
	}

	void Dispose()
	{
		disposed = true;
		live.Remove(this);
		Destroy(this);
	}
}
