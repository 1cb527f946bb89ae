// Stand-in for NGUI (Tasharen Entertainment's UI package): the helpers NGUITools and NGUIMath.
using System;
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

/// <summary>
/// Bounds of the active widgets under a transform (positions and scales; rotations are not used).
/// </summary>
public static class NGUIMath
{
	/// <summary>
	/// In the transform's own space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return Calculate(trans, trans);
	}

	/// <summary>
	/// In world space.
	/// </summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		return Calculate(trans, null);
	}

	static Bounds Calculate(Transform trans, Transform space)
	{
		bool any = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		foreach (UIWidget widget in trans.GetComponentsInChildren<UIWidget>(false))
		{
			Vector2 size = widget.LocalSize;
			for (int corner = 0; corner < 4; corner++)
			{
				Vector3 p = new Vector3((corner % 2 - 0.5f) * size.x, (corner / 2 - 0.5f) * size.y, 0f);
				for (Transform t = widget.transform; t != space; t = t.parent)
				{
					Vector3 scale = t.localScale;
					p = new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z) + t.localPosition;
				}
				min = any ? new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z)) : p;
				max = any ? new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z)) : p;
				any = true;
			}
		}
		Bounds bounds = new Bounds();
		bounds.center = (min + max) * 0.5f;
		bounds.size = max - min;
		return bounds;
	}
}
