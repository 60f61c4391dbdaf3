// Stand-in for the iTween plug-in: each tween is a component that moves its value over its time with
// deltaTime, ends exactly on its target (punch and shake end where they began), then sends oncomplete.
// A new tween of the same kind on an object first ends the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeInOutExpo, linear, spring, bounce, punch }

	public static class Defaults
	{
		public static EaseType easeType = EaseType.easeOutExpo;
	}

	enum Kind { Scale, Move, Rotate, Punch, Shake }

	Kind kind;
	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;
	string oncomplete;
	GameObject oncompleteTarget;
	bool done;

	public static void ScaleTo(GameObject target, Vector3 scale, float time) => Begin(target, Kind.Scale, target.transform.localScale, scale, time);
	public static void MoveTo(GameObject target, Vector3 position, float time) => Begin(target, Kind.Move, target.transform.position, position, time);
	public static void PunchScale(GameObject target, Vector3 amount, float time) => Begin(target, Kind.Punch, target.transform.localScale, amount, time);
	public static void ShakePosition(GameObject target, Vector3 amount, float time) => Begin(target, Kind.Shake, target.transform.position, amount, time);

	/// <summary>Jumps to the given scale and tweens back to the current one.</summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		var end = target.transform.localScale;
		Begin(target, Kind.Scale, scale, end, time);
		target.transform.localScale = scale;
	}

	/// <summary>Takes rotation, time, easetype, oncomplete and oncompletetarget.</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		// Keys other than these five, such as delay or looptype, are ignored in this stub, unlike
		// iTween, which honours them.
		var tween = Begin(target, Kind.Rotate, target.transform.localEulerAngles, (Vector3)args["rotation"], Convert.ToSingle(args["time"] ?? 1f));
		var easeArg = args["easetype"];
		if (easeArg is EaseType e) tween.ease = e;
		else if (easeArg is string s && Enum.TryParse(s, out EaseType parsed)) tween.ease = parsed;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteTarget = args["oncompletetarget"] as GameObject;
	}

	static iTween Begin(GameObject target, Kind kind, Vector3 from, Vector3 to, float time)
	{
		foreach (var running in target.GetComponentsInChildren<iTween>(true).Where(t => t.gameObject == target && t.kind == kind && !t.done))
			running.Finish();
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.duration = time;
		tween.ease = Defaults.easeType;
		return tween;
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		if (t >= 1) { Finish(); return; }
		float e = Ease(t);
		switch (kind)
		{
			case Kind.Scale: transform.localScale = from + (to - from) * e; break;
			case Kind.Move: transform.position = from + (to - from) * e; break;
			case Kind.Rotate: transform.localEulerAngles = from + (to - from) * e; break;
			case Kind.Punch: transform.localScale = from + to * (Mathf.Sin(t * Mathf.PI * 4) * (1 - t)); break;
			case Kind.Shake: transform.position = from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - t); break;
		}
	}

	void Finish()
	{
		done = true;
		switch (kind)
		{
			case Kind.Scale: transform.localScale = to; break;
			case Kind.Move: transform.position = to; break;
			case Kind.Rotate: transform.localEulerAngles = to; break;
			case Kind.Punch: transform.localScale = from; break;
			case Kind.Shake: transform.position = from; break;
		}
		Destroy(this);
		if (!string.IsNullOrEmpty(oncomplete))
			(oncompleteTarget ? oncompleteTarget : gameObject).SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2 - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case EaseType.easeInOutExpo: return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
			case EaseType.bounce: return Bounce(t);
			// In this stub, spring and punch fall through to the easeOutExpo curve, unlike iTween,
			// which gives spring its own overshooting curve.
			default: return 1 - Mathf.Pow(2, -10 * t);
		}
	}

	static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1 / d) return n * t * t;
		if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
