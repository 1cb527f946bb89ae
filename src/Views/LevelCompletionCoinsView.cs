namespace OBTARO.Facemania.Views
{
	/// <summary>
	/// Shows the coins won on the level.
	/// </summary>
	public class LevelCompletionCoinsView : View
	{
		public UILabel label;

		public void SetNumberOfCoins(int coins)
		{
			label.text = coins.ToString();
		}
	}
}
