// Stand-in for NGUI's tweens (UITweener, TweenAlpha/Position/Scale/Rotation), ActiveAnimation, the
// AnimationOrTween enums and RealTime. A tween runs on the real clock for its duration, applies its value
// each frame (the end value when it finishes) and then runs onFinished; a looping one never finishes.
using System.Collections.Generic;
using UnityEngine;

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, BounceOut }
	public enum Style { Once, Loop }

	public Method method;
	public Style style;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool begun;
	float startAt, last, factor, dir = 1f;

	void OnEnable() { last = RealTime.time; }
	void Start() { Update(); }

	protected abstract void Apply(float f);

	void Update()
	{
		float now = RealTime.time;
		if (!begun) { begun = true; startAt = now + delay; last = now; }
		if (now < startAt) { last = now; return; }
		float delta = now - Mathf.Max(last, startAt);
		last = now;
		factor += (duration > 0f ? 1f / duration : 1000f) * dir * delta;
		if (style == Style.Loop && factor > 1f) factor -= Mathf.FloorToInt(factor);
		if (style != Style.Once || (duration != 0f && factor >= 0f && factor <= 1f)) { Sample(factor); return; }
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		enabled = false;
		List<EventDelegate> run = onFinished;
		onFinished = new List<EventDelegate>();
		EventDelegate.Execute(run);
		EventDelegate.Restore(onFinished, run);
	}

	void Sample(float f)
	{
		f = Mathf.Clamp01(f);
		if (method == Method.BounceOut) f = Bounce(f);
		Apply(animationCurve != null ? animationCurve.Evaluate(f) : f);
	}

	static float Bounce(float v)
	{
		if (v < 0.363636f) return 7.5685f * v * v;
		if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
		if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
		v -= 0.9545454f;
		return 7.5625f * v * v + 0.984375f;
	}

	// from the current point, towards the end (true) or back to the start
	public void Play(bool forward)
	{
		dir = forward ? 1f : -1f;
		if (!enabled || !gameObject.activeInHierarchy) last = RealTime.time;
		enabled = true;
		Update();
	}
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	// back to the start of the current direction, shown at once
	public void ResetToBeginning()
	{
		begun = false;
		factor = dir < 0f ? 1f : 0f;
		Sample(factor);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T t = NGUITools.AddMissingComponent<T>(go);
		t.begun = false;
		t.duration = duration;
		t.factor = 0f;
		t.dir = 1f;
		t.style = Style.Once;
		t.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
		t.enabled = true;
		return t;
	}

	protected void SampleEnd()
	{
		Sample(1f);
		enabled = false;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	// the widget or panel on this object, else the first one below it
	UIRect rect
	{
		get
		{
			UIRect[] r = GetComponents<UIRect>();
			if (r.Length == 0) r = GetComponentsInChildren<UIRect>(true);
			return r.Length > 0 ? r[0] : null;
		}
	}

	protected override void Apply(float f) { UIRect r = rect; if (r != null) r.alpha = from + (to - from) * f; }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float f) { transform.localPosition = from * (1f - f) + to * f; }

	// moves the object from where it is to pos over duration
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		if (duration <= 0f) t.SampleEnd();
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Apply(float f) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void Apply(float f) { transform.localEulerAngles = from * (1f - f) + to * f; }
}

namespace AnimationOrTween
{
	public enum Direction { Forward = 1 }
	public enum EnableCondition { EnableThenPlay = 1 }
	public enum DisableCondition { DoNotDisable = 0 }
}

// plays an animator's clip and runs onFinished when it has played; the missing art leaves every clip empty,
// so it finishes on the next frame
public class ActiveAnimation : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public static ActiveAnimation Play(Animator anim, string clipName, AnimationOrTween.Direction playDirection,
		AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition)
	{
		if (!anim.gameObject.activeInHierarchy) NGUITools.SetActive(anim.gameObject, true);
		ActiveAnimation aa = NGUITools.AddMissingComponent<ActiveAnimation>(anim.gameObject);
		aa.onFinished.Clear();
		aa.enabled = true;
		return aa;
	}

	void Update()
	{
		enabled = false;
		EventDelegate.Execute(onFinished);
	}
}
