/*
 * Contract for an ads plug-in wrapper: interstitials, a small banner and a more-games screen, with
 * change events.
 */
using System;

namespace OBTARO.Facemania.API
{
	public interface IAdsWrapperInterface
	{
		event Action InterstitialClosed;
		event Action SmallBannerDisplayed;
		event Action SmallBannerRemoved;

		void Init();

		void ShowInterstitial();

		void ShowSmallBanner(bool bottom);

		void HideSmallBanner();

		void ShowMoreGames();
	}
}
