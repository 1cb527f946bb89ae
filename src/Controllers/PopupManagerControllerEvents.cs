/*
 * Handler types for popup manager events: a popup opening or closing, and a popup queue starting
 * or ending.
 */
using OBTARO.Facemania.Views;

namespace OBTARO.Facemania.Controllers
{
	/// <summary>
	/// Open and close handlers get the PopupView concerned.
	/// </summary>
	public delegate void PopupManagerControllerPopupOpenEventHandler(PopupView popup);
	public delegate void PopupManagerControllerPopupCloseEventHandler(PopupView popup);
	public delegate void PopupManagerControllerPopupQueueStartedEventHandler();
	public delegate void PopupManagerControllerPopupQueueEndedEventHandler();
}
