/*
 * Sends the game's ad requests to lists of ad wrappers, one list per ad kind. Interstitials rotate
 * round-robin across their list, while banners and more-games use only the first entry. The
 * constructor fills the lists only when APIs are enabled and then calls Init, which subscribes to
 * wrapper events before initializing the interstitial and banner wrappers. Wrapper callbacks are
 * re-raised as this class's own events, and the banner callbacks also record whether a banner is
 * showing. DisableAds sets a flag that makes the show methods return early, and it hides any
 * current banner.
 */
using System.Collections.Generic;
using OBTARO.Facemania.Controllers;

namespace OBTARO.Facemania.API
{
	public class AdsController : APIController
	{
		public event System.Action InterstitialClosed;
		public event System.Action AdsDisabled;
		public event System.Action SmallBannerDisplayed;
		public event System.Action SmallBannerRemoved;

		private List<IAdsWrapperInterface> _moreGamesWrappers;
		private List<IAdsWrapperInterface> _interstitialWrappers;
		private List<IAdsWrapperInterface> _bannerWrappers;

		/// <summary>
		/// Index in _interstitialWrappers of the next wrapper to show; it returns to 0 after the
		/// last one.
		/// </summary>
		private int _currentWrapperIndex;
		private bool _adsDisabled;
		private bool _bannerDisplayed;

		public AdsController()
		{
			_currentWrapperIndex = 0;

			_moreGamesWrappers = new List<IAdsWrapperInterface>();
			_interstitialWrappers = new List<IAdsWrapperInterface>();
			_bannerWrappers = new List<IAdsWrapperInterface>();

			// With APIs off, all lists stay empty, so the show and hide methods find no wrapper to
			// call.
			if(GlobalSettings.Instance.APIsEnabled)
			{	
				_moreGamesWrappers.Add(PlayHavenWrapper.Instance);
		
				_interstitialWrappers.Add(ChartboostWrapper.Instance);
				_interstitialWrappers.Add(PlayHavenWrapper.Instance);
				
				_bannerWrappers.Add(new AdMobWrapper());
			}

			Init();
		}
		
		public override void Init()
		{
			if(!_initialized)
			{
				CreateEventListeners();
				
				foreach(IAdsWrapperInterface wrapper in _interstitialWrappers)
				{
					wrapper.Init();
				}

				foreach(IAdsWrapperInterface wrapper in _bannerWrappers)
				{
					wrapper.Init();
				}

				_initialized = true;
			}
		}
		
		public void DisableAds()
		{
			_adsDisabled = true;
			HideSmallBanner();
			if(AdsDisabled != null)
			{
				AdsDisabled();
			}
		}

		public bool ShowBootupAds()
		{
			if(_adsDisabled)
			{
				return false;
			}

			if(!PlatformHelper.ConnectedToInternet())
			{
				return false;
			}

			PlayHavenWrapper.Instance.ShowBootupAds();
			return true;
		}
		
		public bool ShowInterstitial()
		{
			if(_adsDisabled)
			{
				return false;
			}

			if(!PlatformHelper.ConnectedToInternet())
			{
				return false;
			}
			
			// Only every Nth level passes: with an interval of 3, counters 0, 3 and 6 pass and 4
			// fails. The method returns true when the interval matches, even if there is no
			// wrapper to show.
			if(PlayerDataController.Instance.GetAdsLevelCounter() % GlobalSettings.Instance.GetInterstitialLevelsInterval() == 0)
			{
				if(_interstitialWrappers.Count > 0)
				{
					_interstitialWrappers[_currentWrapperIndex].ShowInterstitial();
					_currentWrapperIndex++;
					if(_currentWrapperIndex == _interstitialWrappers.Count)
					{
						_currentWrapperIndex = 0;
					}
				}
				
				return true;
			}
			
			return false;
		}

		public void ShowSmallBanner(bool bottom)
		{
			if(_adsDisabled)
			{
				return;
			}

			if(!PlatformHelper.ConnectedToInternet())
			{
				return;
			}

			if(_bannerWrappers.Count > 0) 
			{
				_bannerWrappers[0].ShowSmallBanner(bottom);
			}
		}

		public void HideSmallBanner()
		{
			if(_bannerWrappers.Count > 0) 
			{
				_bannerWrappers[0].HideSmallBanner();
			}
		}

		public void ShowMoreGames()
		{
			if(_moreGamesWrappers.Count > 0) 
			{
				_moreGamesWrappers[0].ShowMoreGames();
			}
		}

		public bool IsSmallBannerDisplayed()
		{
			return _bannerDisplayed;
		}

		protected override void CreateEventListeners()
		{
			base.CreateEventListeners();
			
			foreach(IAdsWrapperInterface wrapper in _interstitialWrappers)
			{
				wrapper.InterstitialClosed += OnInterstitialClosed;
			}

			foreach(IAdsWrapperInterface wrapper in _bannerWrappers)
			{
				wrapper.SmallBannerDisplayed += OnSmallBannerDisplayed;
				wrapper.SmallBannerRemoved += OnSmallBannerRemoved;
			}

		}
		
		private void OnInterstitialClosed()
		{
			if(InterstitialClosed != null)
			{
				InterstitialClosed();
			}
		}

		private void OnSmallBannerDisplayed()
		{
			if(SmallBannerDisplayed != null)
			{
				SmallBannerDisplayed();
			}
			// The flag is set after listeners run, so a handler that calls IsSmallBannerDisplayed
			// still sees the old state.
			_bannerDisplayed = true;
		}

		private void OnSmallBannerRemoved()
		{
			if(SmallBannerRemoved != null)
			{
				SmallBannerRemoved();
			}
			_bannerDisplayed = false;
		}

	}

}
