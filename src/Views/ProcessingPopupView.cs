/*
 * A popup that is marked skippable before the base initialization runs.
 */
namespace OBTARO.Facemania.Views
{
    public class ProcessingPopupView : PopupView
    {
		protected override void Initialize ()
		{
			MakeSkippable ();
			base.Initialize ();
		}
    }
}
