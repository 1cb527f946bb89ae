/*
 * Implements IAdsWrapperInterface on top of the AdMobAndroid plugin. Init subscribes logging
 * handlers to the AdMobAndroidManager events, starts the plugin, and then raises Initialized.
 * ShowSmallBanner creates a single smart banner on its first call; later calls refresh and unhide
 * that same banner, and HideSmallBanner only hides it, so one banner is created and reused. The
 * plugin callbacks are only logged through ZedLogger. The wrapper's own banner events are raised
 * directly from the show and hide calls, not from plugin callbacks. Destroy unsubscribes the same
 * handlers that Init added.
 */
using UnityEngine;
using System;

namespace OBTARO.Facemania.API
{
	/// <summary>
	/// Android banner ads through the AdMob plugin. Interstitials, bootup ads and more games do
	/// nothing here, and InterstitialClosed is never raised.
	/// </summary>
	public class AdMobWrapper : IAdsWrapperInterface
	{
		private const string publisherID = "YOUR_ADMOB_PUBLISHER_ID";

		/// <summary>
		/// Set once Init has run, so later Init calls return without subscribing the handlers a
		/// second time or starting the plugin again.
		/// </summary>
		private bool _initialized;
		/// <summary>
		/// Records whether createBanner has run. After that, showing reuses the existing banner by
		/// refreshing and unhiding it instead of creating another.
		/// </summary>
		private bool _bannerCreated;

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
				
				AdMobAndroid.init( publisherID );
				AdMobAndroid.setTestDevices( new string[] { "TEST_DEVICE_ID_1", "TEST_DEVICE_ID_2", "TEST_DEVICE_ID_3" } );
				
				_initialized = true;
				
				// The event is null when nothing has subscribed, and invoking it unchecked would
				// throw a NullReferenceException.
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
		
		/// <summary>
		/// SmallBannerDisplayed is raised as soon as the plugin call returns, not when an ad has
		/// arrived. receivedAdEvent and failedToReceiveAdEvent only log, so a failed load still
		/// counts as displayed here.
		/// </summary>
		public void ShowSmallBanner(bool bottom) 
		{
			if(!_bannerCreated)
			{
				AdMobAndroid.createBanner( AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter );
				_bannerCreated = true;
			}
			else
			{
				AdMobAndroid.refreshAd();
				AdMobAndroid.hideBanner(false);
			}
			if(SmallBannerDisplayed != null)
			{
				SmallBannerDisplayed();
			}
		}
		
		public void HideSmallBanner()
		{
			// hideBanner(true) hides the banner and ShowSmallBanner passes false to show it again.
			// The banner itself is kept, so _bannerCreated stays true.
			AdMobAndroid.hideBanner(true);
			if(SmallBannerRemoved != null)
			{
				SmallBannerRemoved();
			}
		}
		
		public void ShowMoreGames() 
		{
			
		}
		
		//=====================================================
		// EVENT HANDLERS
		//=====================================================
		
		private void CreateEventListeners()
		{
			// These are static events on AdMobAndroidManager. Each += here has a matching -= in
			// RemoveEventListeners, and a subscription added in only one place would stay attached
			// after Destroy.
			AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
			AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
			AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
			AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
			AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
			
			AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
			AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
			AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
			AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
		}
		
		private void RemoveEventListeners()
		{
			AdMobAndroidManager.dismissingScreenEvent -= dismissingScreenEvent;
			AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
			AdMobAndroidManager.leavingApplicationEvent -= leavingApplicationEvent;
			AdMobAndroidManager.presentingScreenEvent -= presentingScreenEvent;
			AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;
			
			AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
			AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
			AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
			AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
		}
		
		/// <summary>
		/// Each handler below only writes its event name to ZedLogger, with the error text added
		/// for the two failure events.
		/// </summary>
		private void dismissingScreenEvent()
		{
			ZedLogger.Log("dismissingScreenEvent");
		}
		
		private void failedToReceiveAdEvent( string error )
		{
			ZedLogger.Log( "failedToReceiveAdEvent: " + error );
		}
		
		private void leavingApplicationEvent()
		{
			ZedLogger.Log("leavingApplicationEvent");
		}
		
		private void presentingScreenEvent()
		{
			ZedLogger.Log("presentingScreenEvent");
		}
		
		private void receivedAdEvent()
		{
			ZedLogger.Log("receivedAdEvent");
		}
		
		private void interstitialDismissingScreenEvent()
		{
			ZedLogger.Log("interstitialDismissingScreenEvent");
		}
		
		private void interstitialFailedToReceiveAdEvent( string error )
		{
			ZedLogger.Log( "interstitialFailedToReceiveAdEvent: " + error );
		}
		
		private void interstitialLeavingApplicationEvent()
		{
			ZedLogger.Log( "interstitialLeavingApplicationEvent" );
		}
		
		private void interstitialPresentingScreenEvent()
		{
			ZedLogger.Log( "interstitialPresentingScreenEvent" );
		}
		
		private void interstitialReceivedAdEvent()
		{
			ZedLogger.Log( "interstitialReceivedAdEvent" );
		}
	
	}
}
