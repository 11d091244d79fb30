// A small working replacement of the LeanTween library for Unity: scaleX and scaleZ, linear, run on
// the engine stand-in's clock (Host).
using UnityEngine;

public class LeanTween
{
	public static void scaleX(GameObject target, float to, float time)
	{
		var t = target.transform;
		var from = t.localScale.x;
		Host.Tween(target, "scaleX", time, e => t.localScale = new Vector3(from + (to - from) * e, t.localScale.y, t.localScale.z));
	}

	public static void scaleZ(GameObject target, float to, float time)
	{
		var t = target.transform;
		var from = t.localScale.z;
		Host.Tween(target, "scaleZ", time, e => t.localScale = new Vector3(t.localScale.x, t.localScale.y, from + (to - from) * e));
	}
}
