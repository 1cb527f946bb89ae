// Stand-in for NGUI (Tasharen Entertainment's UI package): UIRoot, UIAnchor and UITable.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top of a UI; live roots are listed. activeHeight is the UI's height in units.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 960;
	public int minimumHeight = 480;

	/// <summary>
	/// The screen's height, at least the minimum.
	/// </summary>
	public int activeHeight
	{
		get { return System.Math.Max(minimumHeight, Screen.height); }
	}

	void Awake()
	{
		list.Add(this);
	}

	void OnDestroy()
	{
		list.Remove(this);
	}
}

/// <summary>
/// Keeps a widget at a side of the screen; here only its enabled state.
/// </summary>
public class UIAnchor : MonoBehaviour
{
}

/// <summary>
/// Lays its active children out top to bottom in name order.
/// </summary>
public class UITable : MonoBehaviour
{
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				children.Add(child);
			}
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		float top = 0f;
		foreach (Transform child in children)
		{
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child);
			float scale = child.localScale.y;
			Vector3 pos = child.localPosition;
			pos.y = top - (bounds.center.y + bounds.size.y * 0.5f) * scale;
			child.localPosition = pos;
			top -= bounds.size.y * scale;
		}
	}
}
