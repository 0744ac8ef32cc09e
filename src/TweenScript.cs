using UnityEngine;

/// <summary>
/// Starts NGUI tweens on an object. Each call reuses the tweener already on the object (adding one
/// when missing) and keeps its onFinished list, so a restarted tween still fires its callback.
/// </summary>
public class TweenScript : ClassSingleton<TweenScript> {

	T getTween<T>(GameObject go, float delay, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) {
			tween = go.AddComponent<T>();
		}
		tween.delay = delay;
		tween.duration = duration;
		return tween;
	}

	// Call after from/to are set: ResetToBeginning applies the new start value at once.
	T play<T>(T tween, UITweener.Style style) where T : UITweener
	{
		tween.style = style;
		tween.ResetToBeginning();
		tween.PlayForward();
		return tween;
	}

	public TweenAlpha setTweenAlpha(GameObject go, float delay, float duration, float from, float to)
	{
		TweenAlpha tween = getTween<TweenAlpha>(go, delay, duration);
		tween.from = from;
		tween.to = to;
		return play(tween, UITweener.Style.Once);
	}

	public TweenPosition setTweenPosition(GameObject go, float delay, float duration, Vector3 from, Vector3 to)
	{
		TweenPosition tween = getTween<TweenPosition>(go, delay, duration);
		tween.from = from;
		tween.to = to;
		return play(tween, UITweener.Style.Once);
	}

	public TweenScale setTweenScaleUp(GameObject go, float delay, float duration)
	{
		return setTweenScaleUp2(go, delay, duration, Vector3.zero, Vector3.one);
	}

	public TweenScale setTweenScaleUp2(GameObject go, float delay, float duration, Vector3 from, Vector3 to)
	{
		TweenScale tween = getTween<TweenScale>(go, delay, duration);
		tween.from = from;
		tween.to = to;
		return play(tween, UITweener.Style.Once);
	}

	public TweenScale setTweenScaleDown(GameObject go, float delay, float duration)
	{
		return setTweenScaleUp2(go, delay, duration, Vector3.one, Vector3.zero);
	}

	/// <summary>
	/// Endless attention pulse between full size and 110%.
	/// </summary>
	public TweenScale setTweenScalePingPong(GameObject go, float delay, float duration)
	{
		TweenScale tween = getTween<TweenScale>(go, delay, duration);
		tween.from = Vector3.one;
		tween.to = new Vector3(1.1f, 1.1f, 1.1f);
		return play(tween, UITweener.Style.PingPong);
	}

	/// <summary>
	/// One clockwise turn of the object.
	/// </summary>
	public TweenRotation setTweenRotation(GameObject go, float delay, float duration)
	{
		TweenRotation tween = getTween<TweenRotation>(go, delay, duration);
		tween.from = Vector3.zero;
		tween.to = new Vector3(0f, 0f, -360f);
		return play(tween, UITweener.Style.Once);
	}

	/// <summary>
	/// A delegate calling target.methodName(go). go is the argument the callback receives, which
	/// need not be the object whose tween fires it.
	/// </summary>
	public EventDelegate setEventDelegate(GameObject go, MonoBehaviour target, string methodName)
	{
		EventDelegate ed = new EventDelegate(target, methodName);
		EventDelegate.Parameter p = new EventDelegate.Parameter();
		p.obj = go;
		p.expectedType = typeof(GameObject);
		ed.parameters[0] = p;
		return ed;
	}
}
