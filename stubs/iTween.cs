// A small working replacement of the iTween library for Unity: only the calls src/ makes, each tween
// run on the engine stand-in's clock (Host) with iTween's own default ease, easeOutExpo.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { easeOutExpo }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (var i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var t = target.transform;
		var local = args["islocal"] is true;
		var from = local ? t.localPosition : t.position;
		var to = args["position"] is Transform place ? place.position : args["position"] is Vector3 point ? point : from;
		to = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
		Run(target, "move", Number(args, "time", 1), e => {
			if (local)
				t.localPosition = from + (to - from) * e;
			else
				t.position = from + (to - from) * e;
		});
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		var t = target.transform;
		var from = t.rotation.eulerAngles;
		var turn = new Vector3(Shortest(rotation.x - from.x), Shortest(rotation.y - from.y), Shortest(rotation.z - from.z));
		Run(target, "rotate", time, e => t.rotation = Quaternion.Euler(from + turn * e));
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		// This fades only this object's own renderer, while iTween's FadeTo also fades its
		// children's unless includechildren is false.
		var from = target.renderer.material.color.a;
		Run(target, "fade", time, e => target.renderer.material.color.a = from + (alpha - from) * e);
	}

	static void Run(GameObject target, string kind, float time, Action<float> apply) =>
		Host.Tween(target, kind, time, done => apply(done >= 1 ? 1 : 1 - MathF.Pow(2, -10 * done)));

	static float Number(Hashtable args, string key, float otherwise) => args[key] == null ? otherwise : Convert.ToSingle(args[key]);

	static float Shortest(float degrees) => (degrees % 360 + 540) % 360 - 180;
}
