/*
 * A confirmation popup whose label shows a hint's price, formatted into the localized text.
 */
using UnityEngine;
using Tortavel.Localisation;

namespace OBTARO.Facemania.Views
{
	public class ConfirmHintUsePopupView : ConfirmationPopupView
	{
		public UILabel label;

		protected void SetPrice(int price)
		{
			if (label == null) {
				return;
			}

			LocalizeLabel localizedLabel = label.GetComponent<LocalizeLabel>();

			if (localizedLabel != null) {
				localizedLabel.Localize (SimpleSingleton<LocalizationManager>.Instance);

				// The price is written only when the label has a LocalizeLabel component.
				label.text = string.Format (label.text, price);
			}
		}
	}
}
