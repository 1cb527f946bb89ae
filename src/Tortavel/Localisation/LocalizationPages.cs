namespace Tortavel.Localisation
{
	/// <summary>
	/// The localisation sheets; each language has one text file per sheet.
	/// </summary>
	public enum LocalizationPages
	{
		MainMenu,
		Options,
		GameScreen,
		Popups,
		Questions,
		Levels
	}
}
