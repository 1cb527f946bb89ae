using UnityEngine;

namespace Tortavel.Utils.UserInterface
{
	/// <summary>
	/// The screen in the UI's units, as the first UIRoot scales it.
	/// </summary>
	public static class ResolutionSwitch
	{
		/// <summary>
		/// Pixels per UI unit; 1 without a UIRoot.
		/// </summary>
		public static float ResolutionScale
		{
			get
			{
				if (UIRoot.list.Count == 0)
				{
					return 1f;
				}
				return (float)Screen.height / UIRoot.list[0].activeHeight;
			}
		}

		public static ScreenHelpers.ScreenSize screenSize
		{
			get
			{
				float scale = ResolutionScale;
				return new ScreenHelpers.ScreenSize(Mathf.RoundToInt(Screen.width / scale), Mathf.RoundToInt(Screen.height / scale));
			}
		}

		/// <summary>
		/// The scale that fits a width of UI units into the screen, never above 1.
		/// </summary>
		public static float AdjustScale(float width)
		{
			return Mathf.Min(1f, screenSize.width / width);
		}
	}
}
