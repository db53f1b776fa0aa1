// Stand-in for the LeanTween tweening plug-in: scale, local and world moves and a turn about y,
// advanced linearly once per frame by the engine; the ease is not applied.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeOutExpo, easeOutBack }

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Engine.Ticked += Tick;
	}

	public static LTDescr scale(GameObject obj, Vector3 to, float time) { return Add(obj, LTDescr.Kind.Scale, to, time); }
	public static LTDescr moveLocalX(GameObject obj, float to, float time) { return Add(obj, LTDescr.Kind.LocalX, new Vector3(to, 0, 0), time); }
	public static LTDescr moveLocalY(GameObject obj, float to, float time) { return Add(obj, LTDescr.Kind.LocalY, new Vector3(to, 0, 0), time); }
	public static LTDescr moveLocalZ(GameObject obj, float to, float time) { return Add(obj, LTDescr.Kind.LocalZ, new Vector3(to, 0, 0), time); }
	public static LTDescr moveY(GameObject obj, float to, float time) { return Add(obj, LTDescr.Kind.Y, new Vector3(to, 0, 0), time); }
	public static LTDescr rotateY(GameObject obj, float to, float time) { return Add(obj, LTDescr.Kind.RotateY, new Vector3(to, 0, 0), time); }

	static LTDescr Add(GameObject obj, LTDescr.Kind kind, Vector3 to, float time)
	{
		LTDescr d = new LTDescr(obj, kind, to, time);
		if (time <= 0f)
			d.Apply(1f);
		tweens.Add(d);
		return d;
	}

	static void Tick()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!d.obj)
			{
				tweens.Remove(d);
				continue;
			}
			if (d.Advance())
			{
				tweens.Remove(d);
				if (d.onComplete != null)
					d.onComplete();
			}
		}
	}
}

public class LTDescr
{
	internal enum Kind { Scale, LocalX, LocalY, LocalZ, Y, RotateY }

	internal readonly GameObject obj;
	internal Action onComplete;
	readonly Kind kind;
	readonly Vector3 from, to; // a one-axis tween keeps its value in x
	readonly float time;
	float elapsed;
	bool pingPong, useEstimatedTime;

	internal LTDescr(GameObject obj, Kind kind, Vector3 to, float time)
	{
		this.obj = obj;
		this.kind = kind;
		this.to = to;
		this.time = time;
		Transform t = obj.transform;
		switch (kind)
		{
			case Kind.Scale: from = t.localScale; break;
			case Kind.LocalX: from = new Vector3(t.localPosition.x, 0, 0); break;
			case Kind.LocalY: from = new Vector3(t.localPosition.y, 0, 0); break;
			case Kind.LocalZ: from = new Vector3(t.localPosition.z, 0, 0); break;
			case Kind.Y: from = new Vector3(t.position.y, 0, 0); break;
			default: from = t.localEulerAngles; this.to = new Vector3(from.x, to.x, from.z); break;
		}
	}

	/// <summary>
	/// The ease is ignored, so every tween here runs linearly; the LeanTween library shapes each
	/// tween's progress with the chosen ease curve.
	/// </summary>
	public LTDescr setEase(LeanTweenType ease) { return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }

	// One frame; true when the tween has ended.
	internal bool Advance()
	{
		if (time <= 0f)
			return !pingPong;
		elapsed += useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (pingPong)
		{
			float phase = elapsed % (2f * time);
			Apply(phase <= time ? phase / time : 2f - phase / time);
			return false;
		}
		if (elapsed >= time)
		{
			Apply(1f);
			return true;
		}
		Apply(elapsed / time);
		return false;
	}

	internal void Apply(float k)
	{
		Vector3 v = k >= 1f ? to : from + (to - from) * k;
		Transform t = obj.transform;
		switch (kind)
		{
			case Kind.Scale: t.localScale = v; break;
			case Kind.LocalX: t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z); break;
			case Kind.LocalY: t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z); break;
			case Kind.LocalZ: t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, v.x); break;
			case Kind.Y: t.position = new Vector3(t.position.x, v.x, t.position.z); break;
			default: t.localEulerAngles = v; break;
		}
	}
}
