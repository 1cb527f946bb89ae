/*
 * Connects the game to the Chartboost Android SDK as a singleton ads and store provider. Init
 * attaches handlers to ChartboostAndroidManager, starts the SDK, caches an interstitial and raises
 * Initialized. Interstitial callbacks turn a load failure or a dismissal into InterstitialClosed.
 * Store view callbacks rebuild _items or _products, or apply reward values to GameplaySettings and
 * PlayerDataController, depending on the view name. The purchase callback reads
 * _currentItemBeingPurchased, reports the outcome through PurchaseProcessFinished and
 * PlayHavenWrapper, and then clears that field.
 */
namespace OBTARO.Facemania.API
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using OBTARO.Facemania.Controllers;

	public class ChartboostWrapper : SimpleSingleton<ChartboostWrapper>, IAdsWrapperInterface, IStoreWrapperInterface, IBaseInterface
	{
		#region Fields

		/// <summary>
		/// appID and appSignature are the credentials passed to ChartboostAndroid.init in Init.
		/// </summary>
		private const string appID = "YOUR_CHARTBOOST_APP_ID";
		private const string appSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
		private const string appKey = "YOUR_CHARTBOOST_APP_KEY";
		
		/// <summary>
		/// storeViewEvent compares each incoming view name with these three constants: the coins
		/// view fills _items, the in-game view fills _products, and the rewards view writes
		/// settings instead of building a list.
		/// </summary>
		private const string coinsViewName = "buy-coins";
		private const string ingameViewName = "ingame-help";
		private const string rewardsViewName = "other-rewards";
		
		/// <summary>
		/// Rebuilt from scratch each time the coins view reports Loaded, Changed or Cached; GetItem
		/// searches it by IAPs type.
		/// </summary>
		private List<ChartboostStoreItem> _items;
		private List<ChartboostProductItem> _products;
		/// <summary>
		/// MarkViewAsLoaded records a view in _loadedViews only if its name is already in _views.
		/// </summary>
		private List<string> _views;
		private List<string> _loadedViews;
		
		/// <summary>
		/// Init sets _initializationInProgress to true and nothing here resets it or _initialized,
		/// so the body of Init runs at most once per instance.
		/// </summary>
		private bool _initializationInProgress;
		private bool _initialized;
		
		/// <summary>
		/// storePurchaseEvent reads this for the item type, reward and tracking data, then sets it
		/// to null whatever the purchase status.
		/// </summary>
		private ChartboostStoreItem _currentItemBeingPurchased;
		
		#endregion
		
		
		#region Events

		public event Action Initialized;
		public event Action InterstitialClosed;
		
		public event Action SmallBannerDisplayed;
		public event Action SmallBannerRemoved;
		
		public event Action <IAPs> PurchaseProcessStarted;
		/// <summary>
		/// Arguments are the item type, a success flag, the reward cast to int, and a final flag
		/// that storePurchaseEvent always passes as true.
		/// </summary>
		public event Action <IAPs, bool, int, bool> PurchaseProcessFinished;
		
		#endregion
		
		
		#region API
		
		/// <summary>
		/// The listeners are attached before ChartboostAndroid.init so that callbacks from the
		/// SDK's start-up reach the handlers below.
		/// </summary>
		public void Init()
		{
			if (!_initializationInProgress && !IsInitialized())
			{
				CreateEventListeners();
				ChartboostAndroid.init(appID, appSignature, true);
				// Uses the same null location that ShowInterstitial later asks to show.
				ChartboostAndroid.cacheInterstitial(null); // Cache interstitial.
				_initializationInProgress = true;
				// Initialized is raised here, inside Init, without waiting for any store view to
				// load; later calls to Initialize from MarkViewAsLoaded then do nothing because
				// _initialized is already true.
				Initialize();
			}
		}
		
		/// <summary>
		/// Only detaches handlers; the flags stay set, so calling Init after Destroy returns
		/// without attaching them again.
		/// </summary>
		public void Destroy()
		{
			RemoveEventListeners();
		}
		
		public void ShowBootupAds()
		{
		}
		
		public void ShowInterstitial()
		{
			ChartboostAndroid.showInterstitial(null);
		}
		
		public void ShowMoreGames()
		{
		}
		
		public void ShowSmallBanner(bool bottom)
		{
		}
		
		public void HideSmallBanner()
		{
		}

		public void PurchaseItem(IAPs itemType)
		{
		}
		
		public void RestorePurchases()
		{
		}
		
		public List<StoreItem> GetItems()
		{
			return null;
		}
		
		public List<ProductItem> GetProducts()
		{
			return null;
		}

		/// <summary>
		/// Linear search that returns the first item whose Type matches, or null when none does.
		/// </summary>
		private ChartboostStoreItem GetItem(IAPs itemType)
		{
			foreach (ChartboostStoreItem item in _items)
			{
				if (item.Type == itemType)
				{
					return item;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Always appends a new wrapper and never looks for an existing one; duplicates are avoided
		/// only because storeViewEvent clears _items before it refills the list.
		/// </summary>
		private void CreateOrUpdateItemFromHash(Chartboost.CBStoreItem chartboostItem)
		{
			ChartboostStoreItem item = new ChartboostStoreItem(chartboostItem);
			_items.Add(item);
		}
		
		private void CreateOrUpdateProductFromHash(Chartboost.CBStoreItem chartboostItem)
		{
			ChartboostProductItem item = new ChartboostProductItem(chartboostItem);
			_products.Add(item);
		}
		
		/// <summary>
		/// Matches the item name exactly against three labels and silently ignores any other name;
		/// each match casts the amount to int and hands it to the matching setter.
		/// </summary>
		private void CreateOrUpdateRewardFromHash(Chartboost.CBStoreItem chartboostItem)
		{
			ZedLogger.Log("CreateOrUpdateRewardFromHash");
			switch (chartboostItem.name)
			{
				case "Perfect Bonus":
					SimpleSingleton<GameplaySettings>.Instance.SetBonusCoinsForNoMistakes((int) chartboostItem.amount);
					break;
				case "Rating incentive":
					SimpleSingleton<GameplaySettings>.Instance.SetCoinsRewardForRating((int) chartboostItem.amount);
					break;
				case "Initial balance":
					SimpleSingleton<PlayerDataController>.Instance.SetInitialBalance((int) chartboostItem.amount);
					break;
			}
		}
		
		#endregion
		
		
		#region Implementation Details

		private bool IsInitialized()
		{
			return _initialized;
		}
		
		/// <summary>
		/// Raises Initialized only when the flag first changes from false to true; every later call
		/// leaves the flag and the event alone.
		/// </summary>
		private void Initialize()
		{
			if (!_initialized)
			{
				_initialized = true;
				
				if (Initialized != null)
				{
					Initialized();
				}
			}
		}
		
		/// <summary>
		/// A view that is already loaded is not added twice, yet every call for a known view still
		/// calls Initialize, which does nothing after the first time.
		/// </summary>
		private void MarkViewAsLoaded(string viewName)
		{
			if (_views.Contains(viewName))
			{
				if (!_loadedViews.Contains(viewName))
				{
					_loadedViews.Add(viewName);
				}
				Initialize();
			}
		}
		
		/// <summary>
		/// These nine subscriptions must match RemoveEventListeners one for one, or a handler stays
		/// attached to the static manager after Destroy.
		/// </summary>
		private void CreateEventListeners()
		{
			ChartboostAndroidManager.didFailToCacheMoreAppsEvent += didFailToLoadMoreAppsEvent;
			ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
			ChartboostAndroidManager.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
			ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
			ChartboostAndroidManager.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
			ChartboostAndroidManager.didCloseMoreAppsEvent += didCloseMoreAppsEvent;
			ChartboostAndroidManager.didFailToCacheInterstitialEvent += didFailToLoadInterstitialEvent;
			ChartboostAndroidManager.didShowInterstitialEvent += didShowInterstitialEvent;
			ChartboostAndroidManager.didShowMoreAppsEvent += didShowMoreAppsEvent;
		}
		
		private void RemoveEventListeners()
		{
			ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= didFailToLoadMoreAppsEvent;
			ChartboostAndroidManager.didCacheInterstitialEvent -= didCacheInterstitialEvent;
			ChartboostAndroidManager.didCacheMoreAppsEvent -= didCacheMoreAppsEvent;
			ChartboostAndroidManager.didFinishInterstitialEvent -= didFinishInterstitialEvent;
			ChartboostAndroidManager.didFinishMoreAppsEvent -= didFinishMoreAppsEvent;
			ChartboostAndroidManager.didCloseMoreAppsEvent -= didCloseMoreAppsEvent;
			ChartboostAndroidManager.didFailToCacheInterstitialEvent -= didFailToLoadInterstitialEvent;
			ChartboostAndroidManager.didShowInterstitialEvent -= didShowInterstitialEvent;
			ChartboostAndroidManager.didShowMoreAppsEvent -= didShowMoreAppsEvent;
		}
		
		#region Interstitial Events

		/// <summary>
		/// A failed load is reported as a closed interstitial, so code waiting for the interstitial
		/// to end can carry on.
		/// </summary>
		private void didFailToLoadInterstitialEvent(string location)
		{
			// Called when an interstitial has failed to come back from the server.
			ZedLogger.Log("didFailToLoadInterstitialEvent: " + location);
			
			if (InterstitialClosed != null)
			{
				InterstitialClosed();
			}
		}

		/// <summary>
		/// Only the reason "dismiss" raises InterstitialClosed; any other reason is logged and
		/// nothing more.
		/// </summary>
		private void didFinishInterstitialEvent(string reason)
		{
			// Called after an interstitial has been displayed on the screen.
			ZedLogger.Log("didFinishInterstitialEvent: " + reason);
			
			if (reason.Equals("dismiss") && InterstitialClosed != null)
			{
				InterstitialClosed();
			}
		}

		private void didDismissInterstitialEvent(string location)
		{
			// Called after an interstitial has been dismissed.
			ZedLogger.Log("didDismissInterstitialEvent: " + location);
			
			if (InterstitialClosed != null)
			{
				InterstitialClosed();
			}
		}

		private void didCloseInterstitialEvent(string location)
		{
			// Called after an interstitial has been closed.
			ZedLogger.Log("didCloseInterstitialEvent: " + location);
		}

		private void didClickInterstitialEvent(string location)
		{
			// Called after an interstitial has been clicked.
			ZedLogger.Log("didClickInterstitialEvent: " + location);
		}
		
		private void didCacheInterstitialEvent(string location)
		{
			ZedLogger.Log("didCacheInterstitialEvent: " + location);
		}
		
		private void didShowInterstitialEvent(string location)
		{
			// Called when an interstitial has successfully displayed on screen.
			ZedLogger.Log("didShowInterstitialEvent: " + location);
		}		
		
		#endregion
		
		#region More Apps Events
		
		private void didFailToLoadMoreAppsEvent()
		{
			ZedLogger.Log("didFailToLoadMoreAppsEvent");
		}

		private void didDismissMoreAppsEvent()
		{
			ZedLogger.Log("didDismissMoreAppsEvent");
		}

		private void didCloseMoreAppsEvent()
		{
			ZedLogger.Log("didCloseMoreAppsEvent");
		}

		private void didClickMoreAppsEvent()
		{
			ZedLogger.Log("didClickMoreAppsEvent");
		}

		private void didCacheMoreAppsEvent()
		{
			ZedLogger.Log("didCacheMoreAppsEvent");
		}

		private void didShowMoreAppsEvent()
		{
			ZedLogger.Log("didShowMoreAppsEvent");
		}
		
		private void didFinishMoreAppsEvent(string param)
		{
			ZedLogger.Log("didFinishMoreAppsEvent: " + param);
		}
		
		#endregion
		
		#region Chartboost Store

		/// <summary>
		/// When no purchase is pending, the event reports IAPs.None with 0 currency; for example,
		/// an Error with no current item raises PurchaseProcessFinished(None, false, 0, true) and
		/// skips PlayHaven tracking.
		/// </summary>
		private void storePurchaseEvent(string callback, Chartboost.CBManager.CBStorePurchaseStatus status, Chartboost.CBStoreItem item)
        {
			IAPs outType = IAPs.None;
			double outCurrency = 0;
			ChartboostStoreItem itemBeingPurchased = _currentItemBeingPurchased;
			if (itemBeingPurchased != null)
			{
				outType = itemBeingPurchased.Type;
				outCurrency = itemBeingPurchased.Reward;
			}
			
			string logMessage = "Store Purchase Response: (" + status + ")";
            
            // Error and RequestError share one branch; any status not listed here is only logged,
            // and the pending item is still cleared.
            switch (status)
            {
				case Chartboost.CBManager.CBStorePurchaseStatus.Error:
				case Chartboost.CBManager.CBStorePurchaseStatus.RequestError:
				    logMessage += "\n    Status: Purchase unsuccessful";
					
					if (PurchaseProcessFinished != null)
					{
						PurchaseProcessFinished(outType, false, (int)outCurrency, true);
					}
					
					if (itemBeingPurchased != null)
					{
						SimpleSingleton<PlayHavenWrapper>.Instance.TrackIAP(itemBeingPurchased.Item.iap.iap_id, itemBeingPurchased.UnformattedPrice, 1, PlayHaven.PurchaseResolution.Failure);
					}
				    break;
				case Chartboost.CBManager.CBStorePurchaseStatus.Success:
				    logMessage += "\n    Status: Purchase successful";
					if (PurchaseProcessFinished != null)
					{
						PurchaseProcessFinished(outType, true, (int)outCurrency, true);
					}
					
					if (itemBeingPurchased != null)
					{
						SimpleSingleton<PlayHavenWrapper>.Instance.TrackIAP(itemBeingPurchased.Item.iap.iap_id, itemBeingPurchased.UnformattedPrice, 1, PlayHaven.PurchaseResolution.Buy);
					}
				    break;
				case Chartboost.CBManager.CBStorePurchaseStatus.ErrorInsufficientFunds:
				    logMessage += "\n    Status: Insufficient funds for purchase";
					if (PurchaseProcessFinished != null)
					{
						PurchaseProcessFinished(outType, false, (int)outCurrency, true);
					}
					
					if (itemBeingPurchased != null)
					{
						SimpleSingleton<PlayHavenWrapper>.Instance.TrackIAP(itemBeingPurchased.Item.iap.iap_id, itemBeingPurchased.UnformattedPrice, 1, PlayHaven.PurchaseResolution.Failure);
					}
				    break;
            }
            
            if (item != null)
            {
                logMessage += string.Format("\n    Item '{0}'", item.name);
            }
			
			// Cleared for every status, so a late second callback for the same purchase is
			// reported as IAPs.None.
			_currentItemBeingPurchased = null;
			
			ZedLogger.Log(logMessage);
        }
        
        /// <summary>
        /// Loaded, Changed and Cached share one branch, and only Loaded marks the view as loaded;
        /// Loading and Failed just add a line to the log.
        /// </summary>
        private void storeViewEvent(string view, Chartboost.CBManager.CBStoreViewStatus status, Chartboost.CBStoreItem[] items, string error)
        {
            string logMessage = "Store View Updated for view \"" + view + "\":";
            
            switch (status)
            {
				case Chartboost.CBManager.CBStoreViewStatus.Loading:
				    logMessage += "\n    Status: Loading";
				    break;
				case Chartboost.CBManager.CBStoreViewStatus.Loaded:
				case Chartboost.CBManager.CBStoreViewStatus.Changed:
				case Chartboost.CBManager.CBStoreViewStatus.Cached:
				    if (status == Chartboost.CBManager.CBStoreViewStatus.Loaded)
				    {
				        logMessage += "\n    Status: Loaded";
						MarkViewAsLoaded(view);
				    }
				    else if (status == Chartboost.CBManager.CBStoreViewStatus.Cached)
				    {
				        logMessage += "\n    Status: Cached Content";
				    }
				    else if (status == Chartboost.CBManager.CBStoreViewStatus.Changed)
				    {
				        logMessage += "\n    Status: Changed";
				    }
					
					// The list for this view is emptied first so that the loop below rebuilds it;
					// the rewards view has no list to clear.
					if (view == coinsViewName)
					{
						_items.Clear();
					}
					else if (view == ingameViewName)
					{
						_products.Clear();
					}

				    // create items from iap items array
				    int itemIndex = 0;
					List<string> iapIDs = new List<string>();
				    foreach (Chartboost.CBStoreItem item in items)
				    {
						if (item != null)
						{
							if (view == coinsViewName)
							{
								CreateOrUpdateItemFromHash(item);
							}
							else if (view == ingameViewName)
							{
								CreateOrUpdateProductFromHash(item);
							}
							else if (view == rewardsViewName)
							{
								CreateOrUpdateRewardFromHash(item);
							}

					        // An IAP id is collected only when the item has IAP data and a
					        // non-empty id.
					        if (item.iap != null && item.iap.iap_id.Length > 0)
					        {
								iapIDs.Add(item.iap.iap_id);
					        }
					
					        string localPrice = Chartboost.CBBinding.storeLocalizedPriceForItem(item);
					        // A missing localized price is logged as "N/A" instead of being left
					        // out.
					        if (localPrice == null)
					            localPrice = "N/A";
					
					        logMessage += "\n    Item " + itemIndex + " Price: " + localPrice + ", Details:";
					        foreach (DictionaryEntry entry in item.getHash())
					        {
					            logMessage += "\n        " + entry.Key + ": " + entry.Value;
					
					            // subtable for metadata dictionary
					            if (entry.Key.Equals("meta"))
					                foreach (DictionaryEntry metaData in entry.Value as Hashtable)
					                    logMessage += "\n\t        " + metaData.Key + ": " + metaData.Value;
					        }
							++itemIndex;
				        }
				    }
				    break;
				case Chartboost.CBManager.CBStoreViewStatus.Failed:
				    logMessage += "\n    Status: Failed";
				    break;
            }
            
            // Any error text is added to the log whatever the status.
            if (error != null)
                logMessage += "\n    Error: " + error;
			
			ZedLogger.Log(logMessage);
        }
		
		/// <summary>
		/// Builds one log line per currency balance and changes no state.
		/// </summary>
		private void storeBalancesEvent(Chartboost.CBStoreBalances balances)
		{
			string logMessage = "Store Balances Updated:";
			
			foreach (Chartboost.CBStoreBalances.Balance balance in balances)
			{
				logMessage += string.Format("\n    Currency type '{0}' is {1}", balance.currency, balance.amount);
			}
			
			ZedLogger.Log(logMessage);
		}
		
		#endregion
		
		#endregion
	}
}
