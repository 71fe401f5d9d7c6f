// A small replacement for NGUI's tweens (not NGUI's code): a tween moves or scales its object from
// `from` to `to` over its duration, on time that pausing does not stop, then sends callWhenFinished
// to its eventReceiver.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, BounceIn, BounceOut }
	public Method method;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float begin = -1f;

	void Update()
	{
		if (begin < 0) begin = Time.realtimeSinceStartup;
		float t = duration > 0 ? Math.Min(1f, (Time.realtimeSinceStartup - begin) / duration) : 1f;
		Sample(method == Method.BounceOut ? Bounce(t) : method == Method.BounceIn ? 1f - Bounce(1f - t) : t);
		if (t < 1f) return;
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A ball dropped on the floor: three bounces that settle at 1.</summary>
	static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
