/*
 * A confirmation popup that inherits all of its behaviour unchanged.
 */
namespace OBTARO.Facemania.Views
{
	public class NotEnoughCoinsPopupView : ConfirmationPopupView
    {
    }
}
