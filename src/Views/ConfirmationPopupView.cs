/*
 * Adds OK and cancel handlers to a popup. Each handler raises Confirmed or Denied if anyone is
 * subscribed, then closes the popup whatever its current state.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class ConfirmationPopupView : PopupView
    {
		public event ConfirmationPopupConfirmedEventHandler Confirmed;

		public event ConfirmationPopupDeniedEventHandler Denied;

		private void OkButtonClick(GameObject button)
		{
			if (Confirmed != null) {
				Confirmed.Invoke ();
			}

			Close ();
		}

		private void CancelButtonClick(GameObject button)
		{
			if (Denied != null) {
				Denied.Invoke ();
			}

			Close ();
		}
    }
}
