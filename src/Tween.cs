/*
 * Builds easing functions from an iTween.EaseType's name. Curve uses the name to pick a curve over
 * 0..1, and the result scales the change from start to end. Ease-out mirrors the In curve and
 * ease-in-out joins two halves of it; spring has its own formula, and any other name stays linear.
 * Vector3 easing applies the same curve to each axis.
 */
using UnityEngine;

/// <summary>
/// Easing curves by iTween.EaseType. Each family is written as its ease-in curve; ease-out mirrors it
/// and ease-in-out joins the two halves.
/// </summary>
public static class Tween
{
	public delegate float EasingFunction(float start, float end, float value);

	public delegate Vector3 EasingFunctionVector3(Vector3 start, Vector3 end, float value);

	public static EasingFunction GetEasingFunction(iTween.EaseType type)
	{
		string name = type.ToString();
		// The name is read once here, but each call still matches strings. The value is not
		// clamped.
		return (start, end, value) => start + (end - start) * Curve(name, value);
	}

	public static EasingFunctionVector3 GetEasingFunctionVector3(iTween.EaseType type)
	{
		EasingFunction easing = GetEasingFunction(type);
		return (start, end, value) => new Vector3(easing(start.x, end.x, value), easing(start.y, end.y, value), easing(start.z, end.z, value));
	}

	public static float easeOutElastic(float start, float end, float value)
	{
		return start + (end - start) * Curve("easeOutElastic", value);
	}

	static float Curve(string name, float t)
	{
		// This check must come before the easeIn check, which would also match easeInOut names.
		// Example with Quad: t 0.25 gives In(0.5)/2 = 0.125, and t 0.75 gives 1 - 0.125 = 0.875.
		if (name.StartsWith("easeInOut"))
		{
			string family = name.Substring(9);
			return t < 0.5f ? In(family, 2 * t) / 2 : 1 - In(family, 2 - 2 * t) / 2;
		}
		if (name.StartsWith("easeIn"))
			return In(name.Substring(6), t);
		if (name.StartsWith("easeOut"))
			return 1 - In(name.Substring(7), 1 - t);
		if (name == "spring")
			return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
		return t;
	}

	static float In(string family, float t)
	{
		switch (family)
		{
		case "Quad": return t * t;
		case "Cubic": return t * t * t;
		case "Quart": return t * t * t * t;
		case "Quint": return t * t * t * t * t;
		case "Sine": return 1 - Mathf.Cos(t * Mathf.PI / 2);
		case "Expo": return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
		case "Circ": return 1 - Mathf.Sqrt(1 - t * t);
		case "Back": return t * t * (2.70158f * t - 1.70158f);
		case "Bounce": return 1 - OutBounce(1 - t);
		case "Elastic":
			// Any t at or past either end is pinned to exactly 0 or 1, because the formula itself
			// is not exactly 0 at t 0.
			if (t <= 0 || t >= 1)
				return Mathf.Clamp01(t);
			// period 0.3, starting a quarter period early
			return -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
		}
		return t;
	}

	static float OutBounce(float t)
	{
		// Four parabolas, each reaching 1 at its right end, since 2.75² = 7.5625. The last one
		// gives 0.015625 + 0.984375 = 1 at t 1.
		if (t < 1 / 2.75f)
			return 7.5625f * t * t;
		if (t < 2 / 2.75f)
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}
