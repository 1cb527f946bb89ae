/*
 * Wraps the PlayHaven SDK as an ads provider. Init creates a PlayHavenManager game object, sets
 * the Android credentials and push options on it, initializes it, registers for push notifications
 * and subscribes to its dismiss and error events. The show methods issue content requests for
 * named placements. Every way an interstitial ends, whether dismissal, a request error or an
 * unreachable network, is reported through InterstitialClosed, so callers need only that event.
 * Banner methods do nothing.
 */
using System;
using UnityEngine;

namespace OBTARO.Facemania.API
{
	public class PlayHavenWrapper : SimpleSingleton<PlayHavenWrapper>, IAdsWrapperInterface, IBaseInterface
	{
		private const string tokeniOS = "YOUR_PLAYHAVEN_IOS_TOKEN";
		private const string secretiOS = "YOUR_PLAYHAVEN_IOS_SECRET";
		private const string tokenAndroid = "YOUR_PLAYHAVEN_ANDROID_TOKEN";
		private const string secretAndroid = "YOUR_PLAYHAVEN_ANDROID_SECRET";
		private const string placementID = "post_level_intersticial";
		private const string startPlacementID = "bootup";
		
		private bool _initialized = false;
		
		private PlayHavenManager _manager;
		
		// IAdsWrapperInterface
		public event System.Action Initialized;
	    public event System.Action InterstitialClosed;
	    public event System.Action SmallBannerDisplayed;
	    public event System.Action SmallBannerRemoved;
		
		#region IAdsWrapperInterface
		public void Init()
		{
			if (!_initialized)
			{
	            // Setup happens only when no object with this name exists. Otherwise _manager
	            // stays null and _initialized stays false, and the show methods dereference
	            // _manager.
	            GameObject pluginObject = GameObject.Find("PlayHavenManager");
	            if (pluginObject == null)
	            {
	                pluginObject = new GameObject("PlayHavenManager");
					_manager = pluginObject.AddComponent<PlayHavenManager>();
					if (_manager != null)
					{
						_manager.tokenAndroid = tokenAndroid;
						_manager.secretAndroid = secretAndroid;
						_manager.lockToken = true;
						_manager.lockSecret = true;
						_manager.cancelAllOnLevelLoad = true;
						_manager.defaultShowsOverlayImmediately = true;
						_manager.badgeMoreGamesPlacement = "moregames";
						
						// enable push notifications
						_manager.enableApplePushNotifications = true;
						_manager.enableAndroidPushNotifications = true;
						_manager.whenToRegisterForPush = PlayHavenManager.WhenToRegisterForPushNotifications.AwayFromLaunch;
						
						// init play haven
		    			_manager.Init();
						
						// register for push notifications
						_manager.RegisterForPushNotifications();
						
						// subscribe to events
						CreateEventListeners();
						
						// Set only after the manager component was added and configured.
						_initialized = true;
					}
	            }
			}
		}
		
		public void Destroy()
		{
	        RemoveEventListeners();
		}
		
		public void ShowBootupAds()
		{
			// Passes false as the second argument, whereas ShowInterstitial and ShowMoreGames pass
			// true.
			_manager.ContentRequest(startPlacementID, false);
		}
		
		public void ShowInterstitial()
		{
			int requestId = _manager.ContentRequest(placementID, true);
			// A request ID of 0 is treated as an unreachable network, and InterstitialClosed is
			// raised at once so a caller waiting for the interstitial can continue.
			if (requestId == 0)
			{
				// playhaven network is not reachable
				ZedLogger.Log("Network is not reachable, so skipping PlayHaven interstitials");
				if (InterstitialClosed != null) 
				{
					InterstitialClosed();
				}
			}
		}
		
		public void ShowSmallBanner(bool bottom)
		{
		}
		
		public void HideSmallBanner()
		{
		}

		public void ShowMoreGames()
		{
			// Uses the same placement name assigned to badgeMoreGamesPlacement in Init.
			_manager.ContentRequest("moregames", true);
		}
		
		/// <summary>
		/// Copies the product ID, price and quantity into a PlayHaven purchase record and sends it
		/// with the given resolution.
		/// </summary>
		public void TrackIAP(string productID, double price, int quantity, PlayHaven.PurchaseResolution resolution)
		{
			ZedLogger.Log("Track IAP: product_id = " + productID + ", price: " + price + ", quantity: " + quantity + ", resolution: " + resolution);
			PlayHaven.Purchase purchase = new PlayHaven.Purchase();
			purchase.productIdentifier = productID;
			purchase.price = price;
			purchase.quantity = quantity;
			_manager.ProductPurchaseTrackingRequest(purchase, resolution);
		}
		#endregion
		
		#region Private methods
		private void CreateEventListeners()
		{
			_manager.OnDismissContent += OnDismissContent;
			_manager.OnErrorContentRequest += OnErrorContentRequest;
			_manager.OnErrorOpenRequest += OnErrorOpenRequest;
		}
		
		private void RemoveEventListeners()
		{
			_manager.OnDismissContent -= OnDismissContent;
			_manager.OnErrorContentRequest -= OnErrorContentRequest;
			_manager.OnErrorOpenRequest -= OnErrorOpenRequest;
		}
		#endregion
		
		#region Event handler methods
		/// <summary>
		/// Any dismiss type counts as the interstitial closing.
		/// </summary>
		private void OnDismissContent(int requestId, PlayHaven.DismissType dismissType)
		{
			ZedLogger.Log("Dismiss playhaven content with id: " + requestId + " and dismiss type: " + dismissType);
			if (InterstitialClosed != null)
			{
				InterstitialClosed();
			}
		}

		/// <summary>
		/// Request errors also end the interstitial, so waiting callers are released.
		/// </summary>
		private void OnErrorContentRequest(int requestId, PlayHaven.Error error)
		{
			ZedLogger.Log("Content request error for requrest with id: " + requestId + " and error: " + error);
			if (InterstitialClosed != null)
			{
				InterstitialClosed();
			}
		}
		
		private void OnErrorOpenRequest(int requestId, PlayHaven.Error error)
		{
			ZedLogger.Log("Open request error for requrest with id: " + requestId + " and error: " + error);
			if (InterstitialClosed != null)
			{
				InterstitialClosed();
			}
		}
		#endregion
	}
}
