// Replacement for iTween, a free Unity tweening library that no registry here serves: ScaleTo and MoveTo
// move an object's scale or position over time after a delay, then send oncomplete; StopByName stops one.
// Each tween is a component on its object, run by the frame loop as iTween's own are.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	bool scale;
	bool begun;
	float startTime;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	public static void StopByName(string name)
	{
		foreach (GameObject o in Host.objects)
		{
			foreach (Component component in o.components)
			{
				iTween tween = component as iTween;
				if (tween != null && name.Equals(tween.args["name"]))
				{
					tween.enabled = false;
				}
			}
		}
	}

	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
		tween.startTime = Time.time;
	}

	float Get(string key, float missing)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : missing;
	}

	void Update()
	{
		float elapsed = Time.time - startTime - Get("delay", 0);
		if (elapsed < 0)
		{
			return;
		}
		Vector3 now = scale ? transform.localScale : transform.position;
		if (!begun)
		{
			begun = true;
			from = now;
			to = new Vector3(Get("x", now.x), Get("y", now.y), Get("z", now.z));
		}
		float time = Get("time", 1);
		float t = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		if ("easeOutBack".Equals(args["EaseType"]))
		{
			// overshoots a little, then settles on the end value
			t = 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1);
		}
		if (scale)
		{
			transform.localScale = from + (to - from) * t;
		}
		else
		{
			transform.position = from + (to - from) * t;
		}
		if (elapsed >= time)
		{
			enabled = false;
			if (args.Contains("oncomplete"))
			{
				gameObject.SendMessage((string)args["oncomplete"]);
			}
		}
	}
}
