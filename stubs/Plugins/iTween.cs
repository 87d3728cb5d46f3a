// Stands in for the iTween plug-in: ValueTo tweens run over game time with the easing named and send their callbacks by SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	public enum LoopType { none, loop, pingPong }

	private Hashtable args;
	private object from, to;
	private float time, delay, elapsed;
	private EaseType easeType;
	private LoopType loopType;
	private bool ignoreTimeScale, started, stopped;

	// Tweens "from" to "to" (float or Vector3), sending each value to "onupdate".
	public static void ValueTo(GameObject target, Hashtable args) {
		// No check is made here for "from", "to" and "onupdate", so the tween is added whatever
		// args holds; iTween's ValueTo logs an error and adds no tween when any of them is
		// missing.
		var tween = target.AddComponent<iTween>();
		var a = tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		tween.from = a["from"];
		tween.to = a["to"];
		tween.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
		tween.delay = Convert.ToSingle(a["delay"]);
		tween.easeType = a.Contains("easetype") ? Parse<EaseType>(a["easetype"]) : EaseType.easeOutExpo;
		tween.loopType = a.Contains("looptype") ? Parse<LoopType>(a["looptype"]) : LoopType.none;
		tween.ignoreTimeScale = a.Contains("ignoretimescale") && (bool)a["ignoretimescale"];
	}

	public static void Stop(GameObject target) {
		foreach (var tween in target.GetComponents<iTween>()) {
			tween.stopped = true;
			Destroy(tween);
		}
	}

	private static T Parse<T>(object value) {
		return value is string ? (T)Enum.Parse(typeof(T), (string)value, true) : (T)value;
	}

	private void Update() {
		if (stopped) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f) {
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
		}
		if (!started) {
			started = true;
			Send("onstart", args["onstartparams"]);
		}
		elapsed += dt;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Send("onupdate", Lerp(from, to, Ease(easeType, p)));
		if (p < 1f) return;
		if (loopType == LoopType.none) {
			stopped = true;
			Destroy(this);
			Send("oncomplete", args["oncompleteparams"]);
			return;
		}
		elapsed = 0f;
		if (loopType == LoopType.pingPong) {
			var f = from;
			from = to;
			to = f;
		}
	}

	private void Send(string key, object param) {
		var method = args[key] as string;
		if (method == null) return;
		var target = args[key + "target"] as GameObject ?? gameObject;
		if (param == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}

	private static object Lerp(object a, object b, float t) {
		if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
		// Any value other than a Vector3 is read as a number here, so a Vector2, Color or Rect,
		// which iTween's ValueTo also tweens, makes Convert.ToSingle throw.
		float fa = Convert.ToSingle(a);
		return fa + (Convert.ToSingle(b) - fa) * t;
	}

	// In, out and in-out of each curve family come from its "in" curve: out(t) = 1 - in(1 - t).
	private static float Ease(EaseType type, float t) {
		switch (type) {
		case EaseType.linear: return t;
		case EaseType.spring: return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * (1f - t) * (1f - t);
		case EaseType.punch: return Mathf.Sin(t * Mathf.PI) * (1f - t);
		}
		int i = (int)type;
		int family = i < 21 ? i / 3 : (i - 23) / 3 + 7, kind = i < 21 ? i % 3 : (i - 23) % 3;
		if (kind == 0) return EaseIn(family, t);
		if (kind == 1) return 1f - EaseIn(family, 1f - t);
		return t < 0.5f ? EaseIn(family, 2f * t) / 2f : 1f - EaseIn(family, 2f - 2f * t) / 2f;
	}

	private static float EaseIn(int family, float t) {
		switch (family) {
		case 0: case 1: case 2: case 3: return Mathf.Pow(t, family + 2);
		case 4: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case 5: return t == 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
		case 6: return 1f - Mathf.Sqrt(1f - t * t);
		case 7: return 1f - BounceOut(1f - t);
		case 8: return t * t * (2.70158f * t - 1.70158f);
		default: return t == 0f || t == 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
		}
	}

	private static float BounceOut(float t) {
		const float k = 7.5625f, d = 2.75f;
		if (t < 1f / d) return k * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
		t -= 2.625f / d;
		return k * t * t + 0.984375f;
	}
}
