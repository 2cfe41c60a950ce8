/*
 * Easing curves share the Interpolation signature, so Vector3Interpolation can apply any of them
 * to each axis on its own.
 */
using UnityEngine;

// Easing of a value from start to end as t runs from 0 to 1.
public static class Interpolate
{
	public delegate float Interpolation(float start, float end, float t);

	public static float Linear(float start, float end, float t)
	{
		return start + (end - start) * t;
	}

	public static float EaseOutCubic(float start, float end, float t)
	{
		// Shifting t gives (t-1)^3+1: 0 at t=0, 1 at t=1, and 0.875 at t=0.5.
		t--;
		return start + (end - start) * (t * t * t + 1);
	}

	public static float EaseOutExpo(float start, float end, float t)
	{
		return start + (end - start) * (1 - Mathf.Pow(2, -10 * t));
	}

	public static Vector3 Vector3Interpolation(Interpolation f, Vector3 a, Vector3 b, float t)
	{
		return new Vector3(f(a.x, b.x, t), f(a.y, b.y, t), f(a.z, b.z, t));
	}
}
