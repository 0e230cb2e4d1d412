// Small working replacement for iTween: RotateTo and MoveTo turn or move an object frame by frame over the time given and end exactly on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutBounce
	}

	bool rotate;

	Vector3 from;

	Vector3 change;

	Vector3 end;

	float start;

	float time;

	EaseType easeType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();

		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}

		return table;
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, true, rotation, time, EaseType.linear);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		// Only position, time and easeType are read, and a missing easeType gives linear, unlike
		// iTween, which reads more keys and defaults to easeOutExpo.
		Launch(target, false, (Vector3)args["position"], Convert.ToSingle(args["time"]), args["easeType"] is EaseType easeType ? easeType : EaseType.linear);
	}

	static void Launch(GameObject target, bool rotate, Vector3 end, float time, EaseType easeType)
	{
		iTween tween = target.AddComponent<iTween>();

		tween.rotate = rotate;

		tween.from = rotate ? target.transform.rotation.eulerAngles : target.transform.position;

		Vector3 change = end - tween.from;

		tween.change = rotate ? new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z)) : change;

		tween.end = end;

		tween.start = Time.time;

		tween.time = time;

		tween.easeType = easeType;
	}

	static float Shortest(float angle)
	{
		return ((angle % 360) + 540) % 360 - 180;
	}

	static float Bounce(float t)
	{
		float[] ends = { 1 / 2.75f, 2 / 2.75f, 2.5f / 2.75f, 1 };

		float[] lifts = { 0, 0.75f, 0.9375f, 0.984375f };

		int i = 0;

		while (i < 3 && t >= ends[i])
		{
			i++;
		}

		float rest = i == 0 ? t : t - (ends[i - 1] + ends[i]) / 2;

		return 7.5625f * rest * rest + lifts[i];
	}

	void Update()
	{
		float t = Math.Min(1, (Time.time - start) / time);

		Vector3 value = t >= 1 ? end : from + change * (easeType == EaseType.easeOutBounce ? Bounce(t) : t);

		if (rotate)
		{
			transform.rotation = Quaternion.Euler(value);
		}
		else
		{
			transform.position = value;
		}

		if (t >= 1)
		{
			Destroy(this);
		}
	}
}
