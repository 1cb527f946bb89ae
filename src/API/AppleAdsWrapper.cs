/*
 * Satisfies IAdsWrapperInterface with no ad provider behind it. Init only marks itself initialized
 * and raises Initialized once, and every show, hide and listener-setup method is empty. The
 * private listener methods map interstitial state onto the banner events.
 */
using UnityEngine;
using System;

namespace OBTARO.Facemania.API
{
	public class AppleAdsWrapper : IAdsWrapperInterface
	{
		private bool _initialized;
		
		//=====================================================
		// PUBLIC INTERFACE
		//=====================================================	
		
		public event Action Initialized;
		public event Action InterstitialClosed;
		
		public event Action SmallBannerDisplayed;
		public event Action SmallBannerRemoved;
		
		public void Init()
		{
			if(!_initialized)
			{
				CreateEventListeners();
				_initialized = true;
				
				if(Initialized != null)
				{
					Initialized();
				}
			}
		}
		
		public void Destroy()
		{
			RemoveEventListeners();
		}
		
		public void ShowBootupAds()
		{
			
		}
		
		public void ShowInterstitial()
		{
			
		}
		
		public void ShowSmallBanner(bool bottom) 
		{
			
		}
		
		public void HideSmallBanner()
		{
			
		}
		
		public void ShowMoreGames() 
		{
			
		}
		
		//=====================================================
		// EVENT HANDLERS
		//=====================================================
		
		private void CreateEventListeners()
		{
			
		}
		
		private void RemoveEventListeners()
		{
			
		}

		//iOS Ad Listeners
		void OnInterstitialAdChanged(bool state) 
		{
			ZedLogger.Log("OnInterstitialAdChanged, state: " + state);
			
			// A true state raises SmallBannerDisplayed and a false state raises
			// SmallBannerRemoved.
			if(state)
			{
				if(SmallBannerDisplayed != null)
				{
					SmallBannerDisplayed();
				}
			}
			else
			{
				if(SmallBannerRemoved != null)
				{
					SmallBannerRemoved();
				}
			}
		}
		
		/// <summary>
		/// A failure is reported as SmallBannerRemoved, and the error text is neither logged nor
		/// passed on.
		/// </summary>
		void OnInterstitialAdFailed(string error) 
		{
			if(SmallBannerRemoved != null)
			{
				SmallBannerRemoved();
			}
		}
		
		void OnInterstitialAdLoaded() 
		{
			
		}
	
	}
}
