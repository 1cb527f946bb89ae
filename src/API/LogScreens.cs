namespace OBTARO.Facemania.API
{
	/// <summary>
	/// The screens analytics events are logged from.
	/// </summary>
	public enum LogScreens
	{
		Menu,
		Options,
		Game,
		Credits
	}
}
