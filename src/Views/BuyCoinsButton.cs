/*
 * Fills one store button with a coin count, a localized price and a purchase type, and keeps the
 * type so click handlers can read it back through Type.
 */
using API = OBTARO.Facemania.API;
using UnityEngine;
using Tortavel.Localisation;

namespace OBTARO.Facemania.Views
{
	public class BuyCoinsButton : MonoBehaviour
	{
		public UILabel titlelabel;
		public UILabel priceLabel;
		public UISprite backgroundSprite;

		private API.IAPs _type;

		public void SetData(int numberOfCoins, string localisedPrice, API.IAPs type) 
		{
			LocalizeLabel localizedLabel = titlelabel.GetComponent<LocalizeLabel>();
			
			if (localizedLabel != null) {
				localizedLabel.Localize (SimpleSingleton<LocalizationManager>.Instance);
			}

			// Runs after Localize, so the coin count is formatted into the localized title text.
			titlelabel.text = string.Format (titlelabel.text, numberOfCoins);
			priceLabel.text = localisedPrice;

			float priceTextWidth = (NGUIMath.CalculateRelativeWidgetBounds (priceLabel.transform).size.x * priceLabel.transform.localScale.x);
			Vector3 newBackgroundScale = backgroundSprite.transform.localScale;
			// The background width follows the price label's drawn width plus a 26-unit margin.
			// For example, a label 100 units wide gives a scale of 126.
			newBackgroundScale.x = priceTextWidth + 26;
			backgroundSprite.transform.localScale = newBackgroundScale;

			if (localizedLabel != null) {
				localizedLabel.Resize ();
			}

			_type = type;
		}

		public API.IAPs Type
		{
			get {
				return _type;
			}
		}
	}
}
