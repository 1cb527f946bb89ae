// Stand-in for iTween (Bob Berkebile's tweening library): MoveTo, ScaleTo, ValueTo, Stop and Hash.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween is a component on its target: after its delay it eases the target's position, scale or a
/// value over its time, ends exactly on the target value and removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeOutQuad,
		easeInExpo,
		easeOutExpo,
		easeOutElastic
	}

	enum Kind
	{
		Move,
		Scale,
		Value
	}

	Kind _kind;
	float _time = 1f;
	float _delay;
	EaseType _ease = EaseType.easeOutExpo;
	bool _local;
	string _onUpdate;
	Vector3 _from;
	Vector3 _to;
	float _fromValue;
	float _toValue;
	float _elapsed;
	bool _started;

	/// <summary>
	/// Pairs of key and value.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves to "position": localPosition when "islocal" is true, else position.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args)._to = (Vector3)args["position"];
	}

	/// <summary>
	/// Scales localScale to "scale".
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args)._to = (Vector3)args["scale"];
	}

	/// <summary>
	/// Eases a float from "from" to "to", sending it each frame to the target's "onupdate" method.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Value, args);
		tween._fromValue = Convert.ToSingle(args["from"]);
		tween._toValue = Convert.ToSingle(args["to"]);
	}

	/// <summary>
	/// Stops and removes every tween of the target.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._kind = kind;
		if (args.ContainsKey("time"))
		{
			tween._time = Convert.ToSingle(args["time"]);
		}
		if (args.ContainsKey("delay"))
		{
			tween._delay = Convert.ToSingle(args["delay"]);
		}
		if (args.ContainsKey("easetype"))
		{
			tween._ease = (EaseType)args["easetype"];
		}
		tween._local = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween._onUpdate = args["onupdate"] as string;
		return tween;
	}

	void Update()
	{
		_elapsed += Time.deltaTime;
		if (_elapsed < _delay)
		{
			return;
		}
		if (!_started)
		{
			_started = true;
			_from = _kind == Kind.Scale ? transform.localScale : (_local ? transform.localPosition : transform.position);
		}

		float t = _time > 0f ? Math.Min(1f, (_elapsed - _delay) / _time) : 1f;
		bool done = t >= 1f;
		float e = Ease(_ease, t);
		if (_kind == Kind.Value)
		{
			if (_onUpdate != null)
			{
				gameObject.Dispatch(_onUpdate, done ? _toValue : _fromValue + (_toValue - _fromValue) * e);
			}
		}
		else
		{
			Vector3 v = done ? _to : _from + (_to - _from) * e;
			if (_kind == Kind.Scale)
			{
				transform.localScale = v;
			}
			else if (_local)
			{
				transform.localPosition = v;
			}
			else
			{
				transform.position = v;
			}
		}

		if (done)
		{
			enabled = false;
			Destroy(this);
		}
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeOutQuad:
				return 1f - (1f - t) * (1f - t);
			case EaseType.easeInExpo:
				return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutElastic:
				return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
			default:
				return t;
		}
	}
}
