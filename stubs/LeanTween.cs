// Stand-in for LeanTween: each tween takes a position or scale from where it is to the target over
// the time given, frame by frame (linear; the ease is kept by the call only).
using System;
using UnityEngine;

public enum LeanTweenType { easeOutExpo, easeOutElastic }

public class LTDescr
{
	internal float time, elapsed;
	internal Action<float> step;

	public LTDescr setEase(LeanTweenType ease) => this;
}

public class LeanTween
{
	/// Moves the axes of the position (or scale) that are set in axes towards to.
	static LTDescr Add(GameObject target, bool scale, Vector3 to, Vector3 axes, float time)
	{
		Transform t = target.transform;
		Vector3 from = scale ? t.localScale : t.position;
		var tween = new LTDescr { time = time };
		tween.step = k =>
		{
			Vector3 now = scale ? t.localScale : t.position, v = from + (to - from) * k;
			v = new Vector3(axes.x > 0 ? v.x : now.x, axes.y > 0 ? v.y : now.y, axes.z > 0 ? v.z : now.z);
			if (scale)
				t.localScale = v;
			else
				t.position = v;
		};
		Engine.tweens.Add(tween);
		return tween;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(gameObject, false, to, Vector3.one, time);
	public static LTDescr moveX(GameObject gameObject, float to, float time) => Add(gameObject, false, Vector3.right * to, Vector3.right, time);
	public static LTDescr moveY(GameObject gameObject, float to, float time) => Add(gameObject, false, Vector3.up * to, Vector3.up, time);
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(gameObject, true, to, Vector3.one, time);
	public static LTDescr scaleY(GameObject gameObject, float to, float time) => Add(gameObject, true, Vector3.up * to, Vector3.up, time);
}
