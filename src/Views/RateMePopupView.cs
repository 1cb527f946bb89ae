/*
 * Shows the rate-me prompt and passes the three choices to RateMeController: rate, remind later or
 * stop asking. The popup closes after each choice.
 */
using Tortavel.Localisation;
using UnityEngine;
using OBTARO.Facemania.Controllers;

namespace OBTARO.Facemania.Views
{
	public class RateMePopupView : PopupView
	{
		public UILabel bodyText;

		protected override void Initialize ()
		{
			base.Initialize ();

			// bodyText must carry a LocalizeLabel component, because it is used here without a
			// null check.
			LocalizeLabel localizedLabel = bodyText.GetComponent<LocalizeLabel> ();

			// Players who were already rewarded see the plain text. Everyone else sees the
			// pre-reward text with the rating reward from GameplaySettings formatted in.
			if (SimpleSingleton<PlayerDataController>.Instance.RewardedForRating == true) {
				localizedLabel.wordKey = "POPUP_LABEL_RATE_ME";

				localizedLabel.Localize (SimpleSingleton<LocalizationManager>.Instance);
			}
			else {
				localizedLabel.wordKey = "POPUP_LABEL_RATE_ME_PRE";

				localizedLabel.Localize (SimpleSingleton<LocalizationManager>.Instance);

				bodyText.text = string.Format(bodyText.text, SimpleSingleton<GameplaySettings>.Instance.GetCoinsRewardsForRating());
			}
		}

		private void OnContinueButtonClick()
		{
			SimpleSingleton<RateMeController>.Instance.Rate();
			Close ();
		}
		
		private void OnRemindButtonClick()
		{
			SimpleSingleton<RateMeController>.Instance.RemindLater();
			Close ();
		}

		private void OnCancelButtonClick()
		{
			SimpleSingleton<RateMeController>.Instance.DisableRateMePopup();
			Close ();
		}
	}
}
