/*
 * Implements the ad and offer-wall interfaces with empty display methods. Init ensures a
 * GameObject named TapJoyManager carrying an OfferWallUpdate component, then marks itself
 * initialized.
 */
using System;
using UnityEngine;
namespace OBTARO.Facemania.API
{
	public class TapJoyWrapper : SimpleSingleton<TapJoyWrapper>, IAdsWrapperInterface, IOfferWallWrapperInterface, IBaseInterface
	{
		
		
		#region Constants
		private const string appID = "YOUR_TAPJOY_APP_ID";
			private const string secret = "YOUR_TAPJOY_SECRET";
		private const string currencyID = "YOUR_TAPJOY_CURRENCY_ID";
		#endregion
		
		private bool _initialized = false;
		
		#region Public methods
		public void Init()
		{
			if (!_initialized)
			{
	            GameObject pluginObject = GameObject.Find("TapJoyManager");
	            // An existing object is reused, and initialization continues either way.
	            if (pluginObject == null)
	            {
	                pluginObject = new GameObject("TapJoyManager");
					pluginObject.AddComponent<OfferWallUpdate>();
	            }
	            CreateEventListeners();
				_initialized = true;
				// Initialized fires synchronously inside Init, so handlers must subscribe before
				// Init is called.
				if (Initialized != null)
				{
					Initialized();
				}
			}
		}
		
		public void Destroy()
		{
	        RemoveEventListeners();
		}
		
		public void ShowOfferWall()
		{
		}
		public void UpdateState()
		{
		}
		public void ShowInterstitial()
		{
		}

		public void ShowBootupAds()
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
		#endregion
		
		#region Private methods
		private void CreateEventListeners()
		{
		}
		
		private void RemoveEventListeners()
		{
		}
		#endregion
		
		// IAdsWrapperInterface
		public event System.Action Initialized;
	    public event System.Action InterstitialClosed;
	    public event System.Action SmallBannerDisplayed;
	    public event System.Action SmallBannerRemoved;
	}
}
