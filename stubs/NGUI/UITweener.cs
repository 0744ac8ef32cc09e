// Stand-in for NGUI's UITweener and its TweenAlpha/TweenScale/TweenPosition/TweenColor/TweenRotation: linear tweens over game time.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay = 0f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mForward = true;
	float mElapsed;	// seconds since the (re)start, delay included

	// Sets the tweened value for factor f (0 = from, 1 = to).
	protected abstract void Sample(float f);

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
		if (style == Style.Loop) t = t % 1f;
		else if (style == Style.PingPong) { t = t % 2f; if (t > 1f) t = 2f - t; }
		else if (t >= 1f) {
			Sample(mForward ? 1f : 0f);
			enabled = false;	// before the callbacks, so one of them may restart this tween
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(mForward ? t : 1f - t);
	}

	// Shared part of the static Begin helpers: reuse (or add) the tweener and restart it forward.
	protected static T Prepare<T>(GameObject go, float duration) where T : UITweener {
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		tw.delay = 0f;
		tw.mForward = true;
		return tw;
	}

	protected static T Restart<T>(T tw) where T : UITweener {
		tw.ResetToBeginning();
		if (tw.duration <= 0f) tw.Sample(1f);
		tw.Play(true);
		return tw;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	public float value = 1f;	// the alpha this tween last set

	protected override void Sample(float f) { value = from + (to - from) * f; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay) {
		TweenAlpha tw = Prepare<TweenAlpha>(go, duration);
		tw.from = tw.value;
		tw.to = alpha;
		tw.delay = delay;
		return Restart(tw);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) { transform.localScale = from + (to - from) * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale tw = Prepare<TweenScale>(go, duration);
		tw.from = go.transform.localScale;
		tw.to = scale;
		return Restart(tw);
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tw = Prepare<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition;
		tw.to = pos;
		return Restart(tw);
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;
	public Color value = Color.white;

	protected override void Sample(float f) {
		value = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}

// Euler angles; only stored (the stand-in engine draws nothing).
public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;
	public Vector3 value;

	protected override void Sample(float f) { value = from + (to - from) * f; }
}
