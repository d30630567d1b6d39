// Stand-in for LeanTween (LeanTween, LTDescr, LeanTweenType): moveLocal, moveSpline (a Catmull-Rom
// path in world space whose first and last points only steer), scale and value run frame by frame
// through the player loop (a hidden "LeanTween" object whose Update advances them), with an ease and
// an OnComplete action. A tween whose GameObject was destroyed stops; cancelAll drops them all.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

public enum LeanTweenType { linear, easeOutSine }

public class LTDescr
{
	internal enum Kind { MoveLocal, MoveSpline, Scale, Value }

	internal Kind kind;
	internal GameObject target;
	internal float time;
	internal float elapsed;
	internal bool started, done;
	internal Vector3 from, to;
	internal Vector3[] path;
	internal float valueFrom, valueTo;
	internal Action<float> onValue;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	internal void Advance(float dt)
	{
		if (target == null) { done = true; return; }
		Transform tf = target.transform;
		if (!started)
		{
			started = true;
			if (kind == Kind.MoveLocal) from = tf.localPosition;
			else if (kind == Kind.Scale) from = tf.localScale;
		}
		elapsed += dt;
		float t = time <= 0 ? 1 : Math.Min(1f, elapsed / time);
		float k = ease == LeanTweenType.easeOutSine ? (float)Math.Sin(t * Math.PI / 2) : t;
		switch (kind)
		{
			case Kind.MoveLocal: tf.localPosition = Lerp(from, to, k); break;
			case Kind.Scale: tf.localScale = Lerp(from, to, k); break;
			case Kind.MoveSpline: tf.position = PointOnPath(path, k); break;
			case Kind.Value: onValue?.Invoke(valueFrom + (valueTo - valueFrom) * k); break;
		}
		if (t < 1) return;
		done = true;
		onComplete?.Invoke();
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float k) =>
		new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);

	/// <summary>Point at k (0..1) on a Catmull-Rom curve through path[1]..path[n-2], path[0] and
	/// path[n-1] shaping its ends. Paths of fewer than four points are followed in straight lines.</summary>
	static Vector3 PointOnPath(Vector3[] p, float k)
	{
		if (p.Length == 0) return Vector3.zero;
		if (p.Length < 4)
		{
			if (p.Length == 1) return p[0];
			float u1 = k * (p.Length - 1);
			int s1 = Math.Min((int)u1, p.Length - 2);
			return Lerp(p[s1], p[s1 + 1], u1 - s1);
		}
		int segments = p.Length - 3;
		float u = k * segments;
		int s = Math.Min((int)Math.Floor(u), segments - 1);
		if (s < 0) s = 0;
		float l = u - s;
		Vector3 p0 = p[s], p1 = p[s + 1], p2 = p[s + 2], p3 = p[s + 3];
		float l2 = l * l, l3 = l2 * l;
		return new Vector3(
			CatmullRom(p0.x, p1.x, p2.x, p3.x, l, l2, l3),
			CatmullRom(p0.y, p1.y, p2.y, p3.y, l, l2, l3),
			CatmullRom(p0.z, p1.z, p2.z, p3.z, l, l2, l3));
	}

	static float CatmullRom(float a, float b, float c, float d, float l, float l2, float l3) =>
		0.5f * (2 * b + (c - a) * l + (2 * a - 5 * b + 4 * c - d) * l2 + (3 * b - a - 3 * c + d) * l3);
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject driver;

	public static void init() { EnsureDriver(); }

	/// <summary>Stops every tween, without their OnComplete.</summary>
	public static void cancelAll()
	{
		foreach (LTDescr d in tweens) d.done = true;
		tweens.Clear();
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) =>
		Add(new LTDescr { kind = LTDescr.Kind.MoveLocal, target = gameObject, to = to, time = time });

	public static LTDescr moveSpline(GameObject gameObject, Vector3[] to, float time) =>
		Add(new LTDescr { kind = LTDescr.Kind.MoveSpline, target = gameObject, path = (Vector3[])to.Clone(), time = time });

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
		Add(new LTDescr { kind = LTDescr.Kind.Scale, target = gameObject, to = to, time = time });

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) =>
		Add(new LTDescr { kind = LTDescr.Kind.Value, target = gameObject, onValue = callOnUpdate, valueFrom = from, valueTo = to, time = time });

	static LTDescr Add(LTDescr d)
	{
		EnsureDriver();
		tweens.Add(d);
		return d;
	}

	static void EnsureDriver()
	{
		// A new or unloaded scene destroyed the old driver, and its tweens' objects with it.
		if (driver != null) return;
		tweens.Clear();
		driver = new GameObject("LeanTween");
		driver.AddComponent<LeanTweenDriver>();
	}

	internal static void Step()
	{
		ExceptionDispatchInfo first = null;
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.done) continue;
			try { d.Advance(Time.deltaTime); }
			catch (Exception e)
			{
				d.done = true;
				if (first == null) first = ExceptionDispatchInfo.Capture(e);
			}
		}
		tweens.RemoveAll(d => d.done);
		// The first callback error goes on to the player loop, which reports it.
		first?.Throw();
	}
}

/// <summary>The hidden driver: the player loop calls its Update every frame.</summary>
internal class LeanTweenDriver : MonoBehaviour
{
	void Update() { LeanTween.Step(); }
}
