/*
 * Connects the coins counter, the buy-coins popup and the store so that purchases add coins or
 * turn off ads in player data. On Awake it checks that the counter view is assigned. If it is, it
 * subscribes to store, player-data and popup-manager events and shows the current coin total. A
 * buy or remove-ads request stores the item in _itemToPurchase and opens a processing popup, and
 * the store is asked to buy only after that popup reports Opened. The store's finish event closes
 * the popup, applies the reward on success and can show a result popup, while popup-queue events
 * are passed on to this controller's own subscribers.
 */
#region

using OBTARO.Facemania.API;
using OBTARO.Facemania.Models;
using OBTARO.Facemania.Views;
using UnityEngine;

#endregion

namespace OBTARO.Facemania.Controllers
{
  public class CoinsShopController : MonoBehaviour
  {
    #region Inspector

    public CoinsNumberView coinsNumberView;
    public PopupManagerController popupsManager;
    public AudioClip coinsPurchaseSound;

    #endregion

    /// <summary>
    /// The processing popup now on screen, kept so PurchaseProcessFinished can close it; null when
    /// none is open.
    /// </summary>
    private ProcessingPopupView _processingPopup;
    /// <summary>
    /// Item waiting for the processing popup to open; IAPs.None means nothing is to be bought, as
    /// after a restore request.
    /// </summary>
    private IAPs _itemToPurchase;

    
    #region Unity

    public void Awake()
    {
      Initialize();
    }

    private void OnDestroy()
    {
      RemoveEventListeners();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Listeners are wired only when the counter view is present; if it is missing, nothing
    /// subscribes and the counter is not filled.
    /// </summary>
    private void Initialize()
    {
      if (!CheckForErrors())
      {
        CreateEventListeners();
        // The second argument is true for this first fill and false for the later updates in
        // HandlePlayerDataControllerUpdateCoins.
        coinsNumberView.UpdateCoinsNumber(SimpleSingleton<PlayerDataController>.Instance.GetNumberOfCoins(), true);
      }
    }

    /// <summary>
    /// Returns true when a reference is missing, so the caller goes on only on false;
    /// coinsNumberView is the only field checked.
    /// </summary>
    private bool CheckForErrors()
    {
      bool error = false;

      if (coinsNumberView == null)
      {
        ZedLogger.LogWarning("Coins number view is not set for UI.");
        error = true;
      }

      return error;
    }

    /// <summary>
    /// Dereferences coinsNumberView and popupsManager directly, so it must run only after the
    /// reference check; each subscription here is undone in RemoveEventListeners.
    /// </summary>
    private void CreateEventListeners()
    {
      SimpleSingleton<APIManager>.Instance.Store.Initialized += StoreControllerInitialized;
      SimpleSingleton<APIManager>.Instance.Store.PurchaseProcessStarted += PurchaseProcessStarted;
      SimpleSingleton<APIManager>.Instance.Store.PurchaseProcessFinished += PurchaseProcessFinished;

      coinsNumberView.ButtonClick += HandleCoinsNumberViewButtonClick;

      SimpleSingleton<PlayerDataController>.Instance.UpdateCoins += HandlePlayerDataControllerUpdateCoins;

      popupsManager.PopupClose += HandlePopupClose;
      popupsManager.PopupQueueStarted += HandlePopupQueueStarted;
      popupsManager.PopupQueueEnded += HandlePopupQueueEnded;
    }

    /// <summary>
    /// Runs on destroy regardless of whether Initialize wired anything, so it assumes
    /// popupsManager is still assigned; a missing coinsNumberView is passed over.
    /// </summary>
    private void RemoveEventListeners()
    {
      SimpleSingleton<APIManager>.Instance.Store.Initialized -= StoreControllerInitialized;
      SimpleSingleton<APIManager>.Instance.Store.PurchaseProcessStarted -= PurchaseProcessStarted;
      SimpleSingleton<APIManager>.Instance.Store.PurchaseProcessFinished -= PurchaseProcessFinished;

      if (coinsNumberView != null)
        coinsNumberView.ButtonClick -= HandleCoinsNumberViewButtonClick;

      SimpleSingleton<PlayerDataController>.Instance.UpdateCoins -= HandlePlayerDataControllerUpdateCoins;

      popupsManager.PopupClose -= HandlePopupClose;
      popupsManager.PopupQueueStarted -= HandlePopupQueueStarted;
      popupsManager.PopupQueueEnded -= HandlePopupQueueEnded; 
    }

    private void StoreControllerInitialized()
    {
      ZedLogger.Log("Store initalized");
    }

    private void PurchaseProcessStarted(IAPs item)
    {
      ZedLogger.Log("Start purchase");
    }

    /// <summary>
    /// Any open processing popup is closed and forgotten first, so the next request starts with
    /// none. On success the purchase is logged with the level, the coin count and the scene. The
    /// coin count is read before the reward is added, so buying 100 coins with 50 in hand logs 50.
    /// RemoveAds then turns ads off, and every other item adds rewardAmount coins. showPopup
    /// decides whether a success or failure popup follows.
    /// </summary>
    private void PurchaseProcessFinished(IAPs item, bool success, int rewardAmount, bool showPopup)
    {
      ZedLogger.Log("Finish purchase of item "+item+", with result: "+success);
      if (_processingPopup != null)
      {
        _processingPopup.Close();
        _processingPopup = null;
      }

      if (success)
      {
        SimpleSingleton<APIManager>.Instance.Analytics.LogPurchase(item.ToString(), GameplayController.LastLevelNumber, GameplayController.LastLevelID, SimpleSingleton<PlayerDataController>.Instance.GetNumberOfCoins(), SimpleSingleton<ScenesManager>.Instance.GetCurrentScene());
        switch (item)
        {
          case (IAPs.RemoveAds):
            {
              SimpleSingleton<PlayerDataController>.Instance.RemoveAds();
              break;
            }
          default:
            {
              SimpleSingleton<PlayerDataController>.Instance.AddCoins(rewardAmount);
              break;
            }
        }

        if (showPopup)
          popupsManager.ShowTransactionSuccessPopup();
      }
      else
      {
        if (showPopup)
          popupsManager.ShowTransactionFailedPopup();
      }
    }

    #endregion

    #region Event callbacks

    private void HandleCoinsNumberViewButtonClick()
    {
      ShowBuyCoinsPopup();
    }

    /// <summary>
    /// Keeps the counter in step with player data after the first fill, using the amount the event
    /// carries.
    /// </summary>
    private void HandlePlayerDataControllerUpdateCoins(int newCoinsAmount)
    {
      coinsNumberView.UpdateCoinsNumber(newCoinsAmount, false);
    }

    /// <summary>
    /// The purchase is deferred: this only records the pack and opens the processing popup, and
    /// OnProcessingPopupOpen starts the store call once that popup has opened.
    /// </summary>
    private void HandleBuyCoins(IAPs coinsPackID)
    {
      _itemToPurchase = coinsPackID;
      _processingPopup = popupsManager.ShowProcessingPopup();
      _processingPopup.Opened += OnProcessingPopupOpen;
    }

    private void HandleGetFreeCoins()
    {
      SimpleSingleton<APIManager>.Instance.OfferWall.ShowOfferWall();
    }

    private void HandleRemoveAds()
    {
      ZedLogger.Log("Handle Remove Ads");
      _itemToPurchase = IAPs.RemoveAds;
      _processingPopup = popupsManager.ShowProcessingPopup();
      _processingPopup.Opened += OnProcessingPopupOpen;
    }

    /// <summary>
    /// The restore starts on the store at once, and _itemToPurchase is set to None so the popup's
    /// Opened callback does not also start a purchase; the popup is closed only by
    /// PurchaseProcessFinished.
    /// </summary>
    private void HandleRestorePurchase()
    {
      ZedLogger.Log("Handle Restore Purchase");
      _itemToPurchase = IAPs.None;
      SimpleSingleton<APIManager>.Instance.Store.RestorePurchases();
      _processingPopup = popupsManager.ShowProcessingPopup();
      _processingPopup.Opened += OnProcessingPopupOpen;
    }

    /// <summary>
    /// Unsubscribes first so each popup triggers this once, buys the stored item unless it is None,
    /// then resets it to None so a later Opened cannot repeat the purchase.
    /// </summary>
    private void OnProcessingPopupOpen(View popupView)
    {
      popupView.Opened -= OnProcessingPopupOpen;
      if (_itemToPurchase != IAPs.None)
      {
        SimpleSingleton<APIManager>.Instance.Store.PurchaseItem(_itemToPurchase);
      }
      _itemToPurchase = IAPs.None;
    }

    /// <summary>
    /// Every closing popup is passed on, but only BuyCoinsPopupView instances have handlers to
    /// remove.
    /// </summary>
    private void HandlePopupClose(PopupView popupView)
    {
      RemoveCustomEventListenersForPopup(popupView);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Without internet the popup is simply not shown. Otherwise it gets the store's item list, and
    /// its buy, free-coins, remove-ads and restore events are routed here until it closes.
    /// </summary>
    public void ShowBuyCoinsPopup()
    {
      if (!PlatformHelper.ConnectedToInternet())
      {
        return;
      }

      BuyCoinsPopupView popup = popupsManager.ShowBuyCoinsPopup();
      popup.SetStoreItemsData(SimpleSingleton<APIManager>.Instance.Store.GetItems());
      AddCustomEventListenerForPopup(popup);
    }

    /// <summary>
    /// Uses an exact type match, so a subclass of BuyCoinsPopupView gets no handlers; the removal
    /// method uses the same test, which keeps the two paired.
    /// </summary>
    private void AddCustomEventListenerForPopup(PopupView popupView)
    {
      if (popupView.GetType() == typeof (BuyCoinsPopupView))
      {
        (popupView as BuyCoinsPopupView).BuyCoins += HandleBuyCoins;
        (popupView as BuyCoinsPopupView).GetFreeCoins += HandleGetFreeCoins;
        (popupView as BuyCoinsPopupView).RemoveAds += HandleRemoveAds;
        (popupView as BuyCoinsPopupView).RestorePurchase += HandleRestorePurchase;
      }
    }

    private void RemoveCustomEventListenersForPopup(PopupView popupView)
    {
      if (popupView.GetType() == typeof (BuyCoinsPopupView))
      {
        (popupView as BuyCoinsPopupView).BuyCoins -= HandleBuyCoins;
        (popupView as BuyCoinsPopupView).GetFreeCoins -= HandleGetFreeCoins;
        (popupView as BuyCoinsPopupView).RemoveAds -= HandleRemoveAds;
        (popupView as BuyCoinsPopupView).RestorePurchase -= HandleRestorePurchase;
      }
    }

    /// <summary>
    /// Relayed from popupsManager's queue events so that other controllers, such as
    /// GameScreenController, can listen through this one.
    /// </summary>
    public event PopupManagerControllerPopupQueueStartedEventHandler PopupQueueStarted;
    public event PopupManagerControllerPopupQueueEndedEventHandler PopupQueueEnded;

    private void HandlePopupQueueStarted()
    {
      if (PopupQueueStarted != null)
        PopupQueueStarted();
    }

    private void HandlePopupQueueEnded()
    {
      if (PopupQueueEnded != null)
        PopupQueueEnded();
    }

    #endregion
  }
}
