namespace Tortavel.Utils
{
	/// <summary>
	/// Screen measures.
	/// </summary>
	public static class ScreenHelpers
	{
		/// <summary>
		/// A width and a height, in pixels or UI units as the user says.
		/// </summary>
		public struct ScreenSize
		{
			public int width;
			public int height;

			public ScreenSize(int width, int height)
			{
				this.width = width;
				this.height = height;
			}
		}
	}
}
