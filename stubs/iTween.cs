// Stand-in for the iTween tween library: a small working replacement, written from the game's calls.
// A tween is a component on the moved object that eases position (along a path) or scale over
// frames of scaled time, then sends its oncomplete message.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInCubic, easeOutCubic, easeInOutCubic, easeOutQuint, easeOutExpo }
	public enum LoopType { none }

	Hashtable args;
	bool scale;
	Vector3[] points;
	float time;
	float elapsed;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var start = target.transform.position;
		var path = args.Contains("path") ? (Vector3[])args["path"] : new[] { (Vector3)args["position"] };
		Launch(target, args, false, new[] { start }.Concat(path).ToArray());
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var start = target.transform.localScale;
		var end = start;
		if (args.Contains("x")) end.x = System.Convert.ToSingle(args["x"]);
		if (args.Contains("y")) end.y = System.Convert.ToSingle(args["y"]);
		Launch(target, args, true, new[] { start, end });
	}

	public static void Stop(GameObject target)
	{
		foreach (var tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	static void Launch(GameObject target, Hashtable args, bool scale, Vector3[] points)
	{
		foreach (var running in target.GetComponents<iTween>().Where(t => t.scale == scale)) Destroy(running);
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
		tween.points = points;
		tween.time = args.Contains("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
	}

	void Update()
	{
		// Always advances by scaled Time.deltaTime; iTween's ignoretimescale argument is not read
		// here.
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1f : Mathf.Clamp01(elapsed / time);
		float along = Ease(t) * (points.Length - 1);
		int i = System.Math.Min((int)along, points.Length - 2);
		// Moves in straight lines between path points, where iTween's path moves follow a
		// Catmull-Rom curve through them.
		var value = Vector3.Lerp(points[i], points[i + 1], along - i);
		if (scale) transform.localScale = value;
		else transform.position = value;
		Send("onupdate");
		if (t >= 1f) {
			Destroy(this);
			Send("oncomplete");
		}
	}

	void Send(string callback)
	{
		if (!args.Contains(callback)) return;
		var target = args[callback + "target"] as GameObject ?? gameObject;
		target.SendMessage((string)args[callback], args[callback + "params"], SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		switch (ease) {
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
		case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t);
		case EaseType.easeOutQuint: return 1 - (float)System.Math.Pow(1 - t, 5);
		default: return t >= 1 ? 1 : 1 - (float)System.Math.Pow(2, -10 * t); // easeOutExpo, the default
		}
	}
}
