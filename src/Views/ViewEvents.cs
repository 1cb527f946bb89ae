/*
 * Declares the delegate types for the views' events: letter and key presses pass an int, level and
 * completion events pass a view, hint clicks pass a HintType, and coins-button and popup events
 * pass nothing.
 */
namespace OBTARO.Facemania.Views
{
	public delegate void WordLetterPressEventHandler(int letterIndex);
	public delegate void KeyboardKeyPressEventHandler(int letterID);
	public delegate void LevelViewLoadedEventHandler(LevelView level);
	public delegate void LevelViewContinueEventHandler(LevelView level);
	public delegate void LevelViewHintButtonClickEventHandler(HintType hintButton);
	public delegate void LevelWordLetterViewButtonClickEventHandler(LevelWordLetterView view);
	public delegate void LevelCompletionViewContinueButtonClickEventHandler(LevelCompletionView view);
	public delegate void CoinsNumberViewButtonClickEventHandler();
	public delegate void ConfirmationPopupConfirmedEventHandler();
	public delegate void ConfirmationPopupDeniedEventHandler();
}
