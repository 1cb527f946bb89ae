// Stand-in for NGUI (Tasharen Entertainment's UI package): the widgets UIWidget, UILabel, UISprite and UITexture.
using System;
using UnityEngine;

/// <summary>
/// A drawn element: keeps its colour and alpha. Its local rectangle is centred on its object.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha
	{
		get { return color.a; }
		set
		{
			Color c = color;
			c.a = value;
			color = c;
		}
	}

	/// <summary>
	/// Size of the widget in its own space, before its object's scale (sprites and textures: 1 × 1).
	/// </summary>
	internal virtual Vector2 LocalSize
	{
		get { return new Vector2(1f, 1f); }
	}
}

/// <summary>
/// A text; its printed size follows a fixed font size.
/// </summary>
public class UILabel : UIWidget
{
	internal const float FontSize = 20f;

	public string text = "";

	/// <summary>
	/// Characters of the longest line × half the font size wide, lines × the font size high.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(text))
			{
				return new Vector2(0f, 0f);
			}
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Math.Max(longest, line.Length);
			}
			return new Vector2(longest * FontSize * 0.5f, lines.Length * FontSize);
		}
	}

	internal override Vector2 LocalSize
	{
		get { return printedSize; }
	}
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
