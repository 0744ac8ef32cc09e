// Stand-in for NGUI's UITweener and its TweenAlpha/TweenScale/TweenPosition/TweenColor/TweenRotation: linear tweens over game time.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay = 0f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mForward = true;
	float mElapsed;	// seconds since the (re)start, delay included

	// Sets the tweened value for factor f (0 = from, 1 = to); nothing for tweens of what the stand-in does not keep.
	protected virtual void Sample(float f) { }

	public void ResetToBeginning() {
		mElapsed = 0f;
		Sample(mForward ? 0f : 1f);
	}

	public void PlayForward() { Play(true); }

	public void Play(bool forward) {
		mForward = forward;
		mElapsed = 0f;
		enabled = true;
	}

	void Update() {
		mElapsed += Time.deltaTime;
		if (mElapsed < delay) return;
		float t = duration > 0f ? (mElapsed - delay) / duration : 1f;
		if (style == Style.PingPong) { t = t % 2f; if (t > 1f) t = 2f - t; }
		else if (t >= 1f) {
			Sample(mForward ? 1f : 0f);
			enabled = false;	// before the callbacks, so one of them may restart this tween
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(mForward ? t : 1f - t);
	}

	// Shared part of the static Begin helpers: the object's tweener (added when missing), its from and to set by
	// fromTo, restarted forward.
	protected static T Begin<T>(GameObject go, float duration, float delay, Action<T> fromTo) where T : UITweener {
		T tw = go.GetComponent<T>();
		tw.duration = duration;
		tw.delay = delay;
		fromTo(tw);
		tw.Play(true);
		tw.ResetToBeginning();
		if (duration <= 0f) tw.Sample(1f);
		return tw;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	public float value = 1f;	// the alpha this tween last set

	protected override void Sample(float f) { value = from + (to - from) * f; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay) {
		return Begin<TweenAlpha>(go, duration, delay, tw => { tw.from = tw.value; tw.to = alpha; });
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		return Begin<TweenScale>(go, duration, 0f, tw => { tw.from = go.transform.localScale; tw.to = scale; });
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		return Begin<TweenPosition>(go, duration, 0f, tw => { tw.from = go.transform.localPosition; tw.to = pos; });
	}
}

// Colours and rotations are not kept by the stand-in engine: these tweens only run and finish.
public class TweenColor : UITweener { }

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;
}
