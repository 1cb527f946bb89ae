using System;
using UnityEngine;

namespace OBTARO.Facemania.Views
{
	/// <summary>
	/// Shows the level's fun fact. A fact longer than one line raises Expand with the extra height.
	/// </summary>
	public class LevelCompletionFunFactView : View
	{
		private const string oneLineSample = "A";

		public UILabel label;

		public event Action<float> Expand;

		public void SetFunFactText(string text)
		{
			// One printed line is measured first; only the height beyond it is passed on.
			label.text = oneLineSample;
			float lineHeight = GetLabelHeight();

			label.text = text;
			float expandAmount = GetLabelHeight() - lineHeight;

			if (expandAmount > 0 && Expand != null)
			{
				Expand(expandAmount);
			}
		}

		/// <summary>
		/// The printed height in the label's parent space.
		/// </summary>
		private float GetLabelHeight()
		{
			return NGUIMath.CalculateRelativeWidgetBounds(label.transform).size.y * label.transform.localScale.y;
		}
	}
}
