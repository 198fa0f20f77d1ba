// Stand-in for the NGUI plug-in, written from the game's callers: UILabel, UISprite, UISlider,
// NGUITools.SetActive, BetterList<T> and the tweens TweenPosition / TweenScale / TweenTransform.
// Widgets hold their values (nothing is drawn). A tween runs on real frame time, whatever
// Time.timeScale, after the scripts' Update, while it is enabled: an enabled tween plays by itself,
// so the scene disables those that wait for Play.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text { get; set; } = "";
}

public class UISprite : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
	public string spriteName { get; set; }
}

public class UISlider : MonoBehaviour
{
	float fill = 1f;

	// A slider's fill runs from 0 to 1.
	public float sliderValue {
		get { return fill; }
		set { fill = Math.Max(0f, Math.Min(1f, value)); }
	}
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}

public class BetterList<T>
{
	readonly List<T> items = new List<T>();

	public int size { get { return items.Count; } }

	public T this[int i] {
		get { return items[i]; }
		set { items[i] = value; }
	}

	public void Add(T item) { items.Add(item); }

	public void Clear() { items.Clear(); }
}

// A tween runs while it is enabled: Play turns it on in a direction, and at the end of its
// duration it stops and calls callWhenFinished on eventReceiver.
public abstract class UITweener : MonoBehaviour, Engine.ITicking
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;
	bool forward = true;

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	// Back to the start of its direction, without playing.
	public void Reset()
	{
		factor = forward ? 0f : 1f;
		Apply(factor);
	}

	void Engine.ITicking.Tick()
	{
		if (!enabled) return;
		float real = Time.timeScale > 0f ? Time.deltaTime / Time.timeScale : Engine.FrameTime;
		float step = duration > 0f ? real / duration : 1f;
		factor = Math.Max(0f, Math.Min(1f, factor + (forward ? step : -step)));
		Apply(factor);
		if (factor != (forward ? 1f : 0f)) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
	}

	protected abstract void Apply(float factor);

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float f) { transform.localPosition = Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void Apply(float f) { transform.localScale = Lerp(from, to, f); }
}

// Moves and scales between two transforms' places; without from, from where the object first was.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	bool placed;
	Vector3 startPosition, startScale;

	protected override void Apply(float f)
	{
		if (to == null) return;
		if (!placed) { placed = true; startPosition = transform.position; startScale = transform.localScale; }
		transform.position = Lerp(from != null ? from.position : startPosition, to.position, f);
		transform.localScale = Lerp(from != null ? from.localScale : startScale, to.localScale, f);
		if (f >= 1f) transform.rotation = to.rotation;
	}
}
