// Stand-in for NGUI (Tasharen Entertainment's UI package): the tweens UITweener and TweenAlpha.
using System;
using UnityEngine;

/// <summary>
/// Runs from 0 to 1 over duration seconds of game time, after delay.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;

	protected float _elapsed;

	void Update()
	{
		_elapsed += Time.deltaTime;
		if (_elapsed < delay)
		{
			return;
		}
		float factor = duration > 0f ? Math.Min(1f, (_elapsed - delay) / duration) : 1f;
		Apply(factor);
		if (factor >= 1f)
		{
			enabled = false;
		}
	}

	protected abstract void Apply(float factor);
}

/// <summary>
/// Fades the alpha of the object's widget.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from;
	public float to;

	UIWidget _widget;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null)
		{
			tween = go.AddComponent<TweenAlpha>();
		}
		tween._widget = go.GetComponentInChildren<UIWidget>();
		tween.from = tween._widget != null ? tween._widget.alpha : 1f;
		tween.to = alpha;
		tween.duration = duration;
		tween.delay = 0f;
		tween._elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	protected override void Apply(float factor)
	{
		if (_widget != null)
		{
			_widget.alpha = factor >= 1f ? to : from + (to - from) * factor;
		}
	}
}
