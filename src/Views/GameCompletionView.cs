namespace OBTARO.Facemania.Views
{
	/// <summary>
	/// The screen shown after the last level. Its texts and buttons are set up in the scene.
	/// </summary>
	public class GameCompletionView : View
	{
	}
}
