/*
 * Wraps the Google Play in-app billing plugin behind the game's store interface, driven by plugin
 * callbacks. Init subscribes the handlers, starts the plugin and fills a six-entry item list with
 * default prices and coin rewards. The billing-supported callback then queries the inventory for
 * the six product IDs. The inventory result consumes leftover coin purchases, reports an owned
 * ad-removal product, copies store prices into the items, raises Initialized and only then enables
 * purchases. Purchase outcomes arrive through further callbacks and become PurchaseProcessFinished
 * notifications, with two helper switches translating between the IAPs enum and product ID
 * strings.
 */
using System.Collections.Generic;
using OBTARO.Facemania.Controllers;

#region Comments

// GoogleStoreWrapper implements IStoreWrapperInterface and used to handle store for google play/android markets  
 
#endregion

namespace OBTARO.Facemania.API
{
	public class GoogleStoreWrapper : SimpleSingleton<GoogleStoreWrapper>, IStoreWrapperInterface, IBaseInterface
	{
		
		#region IStoreWrapperInterface
		
		/// <summary>
		/// Raised from the inventory-success handler before _supported is set to true, so a
		/// PurchaseItem call made inside a handler of this event is only logged and skipped.
		/// </summary>
		public event System.Action Initialized;
        public event System.Action<IAPs> PurchaseProcessStarted;
		/// <summary>
		/// Arguments are the item, a success flag, the coin reward, and a last flag. The last flag
		/// is false only when an ad-removal purchase is found during the inventory query, and true
		/// for new purchases and for failures.
		/// </summary>
		public event System.Action<IAPs, bool, int, bool> PurchaseProcessFinished;

        #endregion

        // google in-app billing specific variables
        // public key to use while initialization
        private const string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		
		// remove ads key
		public const string removeAdsID = "facemania_remove_ads";
		// in app purchases coins keys
		public const string coinsPackSmallestID = "facemania_coinpack_01_smallest";
		/// <summary>
		/// These IDs are compared by exact string equality with the productId values the plugin
		/// returns, both in the inventory handler and in GetItemFromGooglePurchase.
		/// </summary>
		public const string coinsPackSmallID = "facemania_coinpack_02_small";
		public const string coinsPackMediumID = "facemania_coinpack_03_medium";
		public const string coinsPackBigID = "facemania_coinpack_04_big";
		public const string coinsPackBiggestID = "facemania_coinpack_05_biggest";

        // store related variables
        private bool _initialized = false;
        /// <summary>
        /// Gates PurchaseItem: false until an inventory query succeeds, and set back to false when
        /// billing is reported unsupported.
        /// </summary>
        private bool _supported = false;
        /// <summary>
        /// Stays null until Init runs, so GetItems returns null before then.
        /// </summary>
        private List<StoreItem> _items;


        #region Public methods implementation
		
		// initialization method
        public void Init()
        {
            // Makes repeated Init calls no-ops, so handlers are subscribed once and the item list
            // is built once. Listeners are attached before GoogleIAB.init so callbacks caused by
            // init find a handler. Destroy does not clear this flag, so Init after Destroy does
            // nothing.
            if (!_initialized)
            {
                // add event listeners to handle in-app purchases
                CreateEventListeners();

                // set class-level flags
                this._initialized = true;
                // Purchases stay disabled until QueryInventorySucceededEvent runs.
                this._supported = false;

                GoogleIAB.enableLogging(false);

				// Use this for in-app purchases only
                GoogleIAB.init(publicKey);

                // define store items
                _items = new List<StoreItem>();
                // The price strings are defaults that SetPrice replaces for each product returned
                // by the inventory query. The third argument is the reward later sent, cast to
                // int, in PurchaseProcessFinished. For example, a CoinsM purchase reports 2000.
                _items.Add(new GoogleStoreItem(coinsPackSmallestID, "$1.00", 350));
                _items.Add(new GoogleStoreItem(coinsPackSmallID, "$1.00", 750));
                _items.Add(new GoogleStoreItem(coinsPackMediumID, "$1.00", 2000));
                _items.Add(new GoogleStoreItem(coinsPackBigID, "$1.00", 4500));
                _items.Add(new GoogleStoreItem(coinsPackBiggestID, "$1.00", 10000));
                _items.Add(new GoogleStoreItem(removeAdsID, "$1.00", 0));

                // These gameplay and balance settings are pushed into other singletons only on the
                // first Init.
                GameplaySettings.Instance.SetBonusCoinsForNoMistakes(5);
                GameplaySettings.Instance.SetCoinsRewardForRating(100);
                PlayerDataController.Instance.SetInitialBalance(100);
            }
        }

		// destroy method
		public void Destroy()
		{
            // remove listeners before exit
            RemoveEventListeners();
		}

        // purchase item method
        public void PurchaseItem(IAPs item)
        {
            if (_supported)
            {
                // Returns immediately; the outcome arrives later through PurchaseSucceededEvent or
                // PurchaseFailedEvent.
                GoogleIAB.purchaseProduct(GetGoogleIABIDForItem(item));
            }
            else
            {
                // No PurchaseProcessFinished is raised on this path, so a caller waiting for that
                // event gets nothing.
                ZedLogger.Log("Google IAB is not supported, so purchase won't happen");
            }
        }

		// get items
		public List<StoreItem> GetItems()
		{
			// Returns the live list rather than a copy, so prices updated by the inventory query
			// show up in lists already handed out.
			return _items;
		}

        // get products
        public List<ProductItem> GetProducts()
        {
            // Builds a new list with fixed entries on each call; nothing here comes from the
            // store.
            List<ProductItem> products = new List<ProductItem>();

            products.Add(new ProductItem("Clear Image", 80, 1));
			products.Add(new ProductItem("Delete Letter", 60, 1));
			products.Add(new ProductItem("Reveal Letter", 80, 1));
			products.Add(new ProductItem("Skip Level", 200, 1));

            return products;
        }

		public void RestorePurchases()
		{
            // No event is raised here; an owned ad-removal product is reported during the
            // inventory query instead.
            ZedLogger.Log("Google IAB does not have restore purchases method, so skipping this step");
		}

        #endregion
		
		#region Private methods implementation
		
		// method to add in-app purchase event listeners
        private void CreateEventListeners()
        {
            // The events are reached through the type, so these subscriptions outlive the instance
            // until RemoveEventListeners detaches them; keep both lists in step.
            GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
        }

		// method to remove in-app purchase event listeners
        private void RemoveEventListeners()
        {
            GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
        }

        #endregion

        #region IAB event handlers
        private void BillingSupportedEvent()
        {
            // Runs after init reports billing support; the queryInventory call below is what
            // eventually enables purchases.
            ZedLogger.Log("billingSupportedEvent");

            // define in-app purchases and ask store which of them are available
            string[] skus = new string[] {
                GetGoogleIABIDForItem(IAPs.CoinsXS),
                GetGoogleIABIDForItem(IAPs.CoinsS),
                GetGoogleIABIDForItem(IAPs.CoinsM),
                GetGoogleIABIDForItem(IAPs.CoinsL),
                GetGoogleIABIDForItem(IAPs.CoinsXL),
                GetGoogleIABIDForItem(IAPs.RemoveAds)
            };

            // ask for inventory first to check if some purchased items are not consumed, it will trigger QueryInventorySucceededEvent
            GoogleIAB.queryInventory(skus);
        }

        private void BillingNotSupportedEvent(string error)
        {
            // Leaves purchases disabled; Initialized is not raised on this path.
            ZedLogger.Log("billingNotSupportedEvent: " + error);

            // reset flag because google iab is not supported
            this._supported = false;
        }

        private void QueryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            ZedLogger.Log("queryInventorySucceededEvent");

            ZedLogger.Log("purchases:");
            // Object dumps are built only when logging is enabled.
            if (ZedLogger.Enabled) Prime31.Utils.logObject(purchases);

            ZedLogger.Log("skus:");
            if (ZedLogger.Enabled) Prime31.Utils.logObject(skus);

            // consume (which means " 'spend' and allow it to be purchased again") all non-ads items for non-consumed purchases from previous game session
            foreach (GooglePurchase gp in purchases)
            {
				// The ad-removal product is never consumed, so it is re-reported here with reward
				// 0 after every successful inventory query.
				if (gp.productId == GetGoogleIABIDForItem(IAPs.RemoveAds))
				{
					// remove ads product is not consumable, so only notify subscribers about it
					ZedLogger.Log("Disable ads purchase detected");

					if (PurchaseProcessFinished != null)
					{
						PurchaseProcessFinished(IAPs.RemoveAds, true, 0, false);
					}
				}
				else
				{
					// Leftover coin purchases are consumed without raising
					// PurchaseProcessFinished; the consume result is only logged by the consume
					// handlers.
					GoogleIAB.consumeProduct(gp.productId);
				}
            }

            // set current items prices according to google store items prices
            foreach (GoogleSkuInfo gs in skus)
            {
                ZedLogger.Log("SKU: " + gs);
                // The typed foreach casts each StoreItem to GoogleStoreItem, so any other item
                // type in the list would throw InvalidCastException. Items with no matching SKU
                // keep their default price.
                foreach (GoogleStoreItem gsi in _items)
                {
                    if (gsi.Name.Equals(gs.productId))
                    {
                        gsi.SetPrice(gs.price);
                    }
                }
            }

            // notify subscribers that store is initialized
            if (Initialized != null)
            {
                // Fires before _supported is set below.
                Initialized();
            }

            // update class flags
            this._supported = true;
        }

        private void QueryInventoryFailedEvent(string error)
        {
            ZedLogger.Log("queryInventoryFailedEvent: " + error);
        }

        private void PurchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
        {
            ZedLogger.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
        }

        /// <summary>
        /// Maps the product ID to an IAPs value, then scans the item list for entries of that type,
        /// so a purchase ID not among the constants maps to None.
        /// </summary>
        private void PurchaseSucceededEvent(GooglePurchase purchase)
        {
            ZedLogger.Log("purchaseSucceededEvent: " + purchase);

            // get item type from purchase
            IAPs purchaseType = GetItemFromGooglePurchase(purchase);

            // get store items
            List<StoreItem> items = GetItems();

            // check it in the item list and consume it if found
            foreach (StoreItem i in items)
            {
                if (i.Type == purchaseType)
                {
                    // consume purchase for coins, because that one is consumable
                    if (i.Type != IAPs.RemoveAds)
                    {
                        // Coin packs are consumed before subscribers are notified so they can be
                        // bought again; ad removal stays owned.
                        GoogleIAB.consumeProduct(i.Name);
                    }

                    // notify subscribers that purchase was successful
                    if (PurchaseProcessFinished != null)
                    {
                        // The float or other Reward value is cast to int here, so 4500 arrives as
                        // 4500 and a fractional reward would be truncated.
                        PurchaseProcessFinished(i.Type, true, (int)i.Reward, true);
                    }
                }
            }
        }

        private void PurchaseFailedEvent(string error)
        {
            ZedLogger.Log("purchaseFailedEvent: " + error);

            // notify subscribers that purchase failed
            if (PurchaseProcessFinished != null)
            {
                // The error carries no product, so the failure is reported as IAPs.None with zero
                // reward.
                PurchaseProcessFinished(IAPs.None, false, 0, true);
            }
        }

        private void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
        {
            // Consume outcomes are only logged; coin rewards were already reported before
            // consumption.
            ZedLogger.Log("consumePurchaseSucceededEvent: " + purchase);
        }

        private void ConsumePurchaseFailedEvent(string error)
        {
            ZedLogger.Log("consumePurchaseFailedEvent: " + error);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// An enum value without a case yields an empty string, which matches no product ID.
        /// </summary>
        private string GetGoogleIABIDForItem(IAPs item)
        {
            switch (item)
            {
                case IAPs.CoinsXS:
                    return coinsPackSmallestID;
                case IAPs.CoinsS:
                    return coinsPackSmallID;
                case IAPs.CoinsM:
                    return coinsPackMediumID;
                case IAPs.CoinsL:
                    return coinsPackBigID;
                case IAPs.CoinsXL:
                    return coinsPackBiggestID;
                case IAPs.RemoveAds:
                    return removeAdsID;
				default:
					return string.Empty;
            }
        }

        /// <summary>
        /// Inverse of GetGoogleIABIDForItem; an unknown product ID yields IAPs.None.
        /// </summary>
        private IAPs GetItemFromGooglePurchase(GooglePurchase purchase)
        {
            switch (purchase.productId)
            {
                case coinsPackSmallestID:
                    return IAPs.CoinsXS;
                case coinsPackSmallID:
                    return IAPs.CoinsS;
                case coinsPackMediumID:
                    return IAPs.CoinsM;
                case coinsPackBigID:
                    return IAPs.CoinsL;
                case coinsPackBiggestID:
                    return IAPs.CoinsXL;
                case removeAdsID:
                    return IAPs.RemoveAds;
                default:
                    return IAPs.None;
            }
        }

        #endregion
	}
}
