// Stand-in for the NGUI plug-in (2.x, as the game's callers use it): UILabel, UISprite, UISlider,
// NGUITools.SetActive, BetterList<T> and the tweens UITweener / TweenPosition / TweenScale /
// TweenTransform. Written from the game's callers; widgets hold their values (nothing is drawn).
// A tween runs on real frame time (NGUI tweens ignore timeScale), after the scripts' Update, while
// it is enabled; as in NGUI an enabled tween plays by itself, so the scene disables those that wait.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	string mText = "";

	public string text {
		get { return mText; }
		set { if (value != null) mText = value; }
	}
}

public class UISprite : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
	public string spriteName { get; set; }
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue {
		get { return mValue; }
		set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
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
	public T[] buffer;
	public int size = 0;

	public T this[int i] {
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) {
			T[] grown = new T[buffer == null ? 32 : Math.Max(buffer.Length << 1, 32)];
			if (buffer != null && size > 0) Array.Copy(buffer, grown, size);
			buffer = grown;
		}
		buffer[size++] = item;
	}

	public void Clear() { size = 0; }

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}
}

public abstract class UITweener : MonoBehaviour, Engine.ITicking
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mAmountPerDelta = 1f;	// signed: forward > 0, backward < 0
	float mFactor = 0f;

	// The frame's real time: NGUI tweens ignore Time.timeScale.
	internal static float RealDelta()
	{
		return Time.timeScale > 0f ? Time.deltaTime / Time.timeScale : Engine.FrameTime;
	}

	float AmountPerDelta { get { return duration > 0f ? 1f / duration : 1000f; } }

	public void Play(bool forward)
	{
		mAmountPerDelta = forward ? AmountPerDelta : -AmountPerDelta;
		enabled = true;
	}

	// Back to the start of the current direction (0 forward, 1 backward), applied, not played.
	public void Reset()
	{
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	void Engine.ITicking.Tick()
	{
		if (!enabled) return;
		mAmountPerDelta = mAmountPerDelta < 0f ? -AmountPerDelta : AmountPerDelta;
		mFactor += mAmountPerDelta * RealDelta();
		if (mFactor > 1f || mFactor < 0f) {
			mFactor = mFactor > 1f ? 1f : 0f;
			Sample(mFactor, true);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f)) enabled = false;
		} else Sample(mFactor, false);
	}

	void Sample(float factor, bool isFinished) { OnUpdate(factor, isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);

	protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor) { return from * (1f - factor) + to * factor; }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = Lerp(from, to, factor); }
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	bool mCached;
	Vector3 mPos, mScale;
	Quaternion mRot;

	// Without `to` nothing moves; without `from` it starts where the object was first sampled.
	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		if (!mCached) { mCached = true; mPos = transform.position; mRot = transform.rotation; mScale = transform.localScale; }
		Vector3 p = from != null ? from.position : mPos;
		Vector3 s = from != null ? from.localScale : mScale;
		Quaternion r = from != null ? from.rotation : mRot;
		transform.position = Lerp(p, to.position, factor);
		transform.localScale = Lerp(s, to.localScale, factor);
		transform.rotation = Slerp(r, to.rotation, factor);
	}

	static Quaternion Slerp(Quaternion a, Quaternion b, float t)
	{
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		if (dot < 0f) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
		float wa = 1f - t, wb = t;
		if (dot < 0.9995f) {
			double angle = Math.Acos(dot), sin = Math.Sin(angle);
			wa = (float)(Math.Sin((1f - t) * angle) / sin);
			wb = (float)(Math.Sin(t * angle) / sin);
		}
		Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return len > 0f ? new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len) : Quaternion.identity;
	}
}
