/*
 * Creates popups from assigned prefabs and shows them one at a time through a first-in, first-out
 * queue, with a shared background view behind them. Each Show method instantiates its prefab,
 * places it under the container, resets it, hooks its Opening, Closing and Closed events and
 * queues it. A popup opens only when none is current, or after a skippable current popup has been
 * closed to make room. When a popup starts closing the next queued one opens, and when the queue
 * runs dry the background hides and PopupQueueEnded fires. Closed popups raise PopupClose, lose
 * their listeners and are destroyed after a short delay.
 */
using UnityEngine;
using System.Collections.Generic;
using OBTARO.Facemania.Views;

namespace OBTARO.Facemania.Controllers
{
    public class PopupManagerController : MonoBehaviour
    {
        public Transform popupsContainer;
        public PopupBackgroundView backgroundViewPrefab;
        public BuyCoinsPopupView buyCoinsPopupViewPrefab;
        public ConfirmQuitPopupView confirmQuitPopupViewPrefab;
        public ConfirmLetterRemoveHintPopupView confirmLetterRemovePopupViewPrefab;
        public ConfirmLetterRevealHintPopupView confirmLetterRevealPopupViewPrefab;
        public ConfirmImageClearHintPopupView confirmImageClearPopupViewPrefab;
        public ConfirmLevelSkipHintPopupView confirmLevelSkipPopupViewPrefab;
        public NotEnoughCoinsPopupView notEnoughCoinsPopupViewPrefab;
        public ConfirmResetProgressPopupView confirmResetProgressPopupViewPrefab;
        public ProcessingPopupView processingPopupViewPrefab;
        public TransactionSuccessPopupView transactionSuccessPopupViewPrefab;
        public TransactionFailedPopupView transactionFailedPopupViewPrefab;
        public SharingSuccessPopupView sharingSuccessPopupViewPrefab;
        public SharingFailedPopupView sharingFailedPopupViewPrefab;
        public AskFriendPopupView askFriendPopupViewPrefab;
        public SocialSharePopupView socialSharePopupViewPrefab;
        public SetupEmailPopupView setupEmailPopupViewPrefab;
        public SetupTwitterPopupView setupTwitterPopupViewPrefab;
        public RateMePopupView rateMePopupViewPrefab;
        
        /// <summary>
        /// PopupOpen fires as each popup leaves the queue and opens, and PopupClose fires after it
        /// has fully closed. The queue events bracket a run of popups, from the first one shown
        /// until the queue empties.
        /// </summary>
        public event PopupManagerControllerPopupOpenEventHandler PopupOpen;
        public event PopupManagerControllerPopupCloseEventHandler PopupClose;
        public event PopupManagerControllerPopupQueueStartedEventHandler PopupQueueStarted;
        public event PopupManagerControllerPopupQueueEndedEventHandler PopupQueueEnded;
        
        /// <summary>
        /// Popups waiting to open, in request order. _currentPopup is the one opened most recently
        /// and stays set until the queue is found empty.
        /// </summary>
        Queue<PopupView> _popupsQueue;
        PopupBackgroundView _background;
        PopupView _currentPopup;
        private static PopupManagerController _instance;

        void Start()
        {
            Initialize();
        }
        
        /// <summary>
        /// Called from Start, so Instance is null until then. The Show methods also need Start to
        /// have run, because the queue is created here.
        /// </summary>
        void Initialize ()
        {
            _instance = this;
            
            _currentPopup = null;
            _popupsQueue = new Queue<PopupView>();
            
            CreatePopupBackground();
        }
        
        #region Popup show methods

        public BuyCoinsPopupView ShowBuyCoinsPopup ()
        {
            return ShowPopup(buyCoinsPopupViewPrefab) as BuyCoinsPopupView;
        }

        public ConfirmQuitPopupView ShowConfirmQuitPopup ()
        {
            return ShowPopup(confirmQuitPopupViewPrefab) as ConfirmQuitPopupView;
        }

        public ConfirmLetterRemoveHintPopupView ShowConfirmLetterRemovePopup ()
        {
            return ShowPopup(confirmLetterRemovePopupViewPrefab) as ConfirmLetterRemoveHintPopupView;
        }

        public ConfirmLetterRevealHintPopupView ShowConfirmLetterRevealPopup ()
        {
            return ShowPopup(confirmLetterRevealPopupViewPrefab) as ConfirmLetterRevealHintPopupView;
        }
        
        public ConfirmImageClearHintPopupView ShowConfirmImageClearPopup ()
        {
            return ShowPopup(confirmImageClearPopupViewPrefab) as ConfirmImageClearHintPopupView;
        }

        public ConfirmLevelSkipHintPopupView ShowConfirmLevelSkipPopup ()
        {
            return ShowPopup(confirmLevelSkipPopupViewPrefab) as ConfirmLevelSkipHintPopupView;
        }

        public NotEnoughCoinsPopupView ShowNotEnoughCoinsPopup ()
        {
            return ShowPopup(notEnoughCoinsPopupViewPrefab) as NotEnoughCoinsPopupView;
        }
        
        public ConfirmResetProgressPopupView ShowConfirmResetProgressPopup ()
        {
            return ShowPopup(confirmResetProgressPopupViewPrefab) as ConfirmResetProgressPopupView;
        }
        
        public ProcessingPopupView ShowProcessingPopup ()
        {
            return ShowPopup(processingPopupViewPrefab) as ProcessingPopupView;
        }
        
        public TransactionSuccessPopupView ShowTransactionSuccessPopup ()
        {
            return ShowPopup(transactionSuccessPopupViewPrefab) as TransactionSuccessPopupView;
        }
        
        public TransactionFailedPopupView ShowTransactionFailedPopup ()
        {
            return ShowPopup(transactionFailedPopupViewPrefab) as TransactionFailedPopupView;
        }
        
        public SharingSuccessPopupView ShowSharingSuccessPopup ()
        {
            return ShowPopup(sharingSuccessPopupViewPrefab) as SharingSuccessPopupView;
        }
        
        public SharingFailedPopupView ShowSharingFailedPopup ()
        {
            return ShowPopup(sharingFailedPopupViewPrefab) as SharingFailedPopupView;
        }
        
        public SetupEmailPopupView ShowSetupEmailPopup ()
        {
            return ShowPopup(setupEmailPopupViewPrefab) as SetupEmailPopupView;
        }
        
        public SetupTwitterPopupView ShowSetupTwitterPopup ()
        {
            return ShowPopup(setupTwitterPopupViewPrefab) as SetupTwitterPopupView;
        }
        
        public RateMePopupView ShowRateMePopup ()
        {
            return ShowPopup(rateMePopupViewPrefab) as RateMePopupView;
        }
        
        /// <summary>
        /// The image is passed to the popup right after it is queued. If the prefab is unassigned,
        /// null is returned and SetData is skipped.
        /// </summary>
        public AskFriendPopupView ShowAskFriendPopup (Texture imageRef)
        {
            var popup = ShowPopup(askFriendPopupViewPrefab) as AskFriendPopupView;
            if (popup != null) {
                popup.SetData(imageRef);
            }
            return popup;
        }
        
        public SocialSharePopupView ShowSocialSharePopup (Texture imageRef, string message, bool renderTexture)
        {
            var popup = ShowPopup(socialSharePopupViewPrefab) as SocialSharePopupView;
            if (popup != null) {
                popup.SetData(imageRef, message, renderTexture);
            }
            return popup;
        }
        
        #endregion
        
        /// <summary>
        /// Returns null without creating anything if the prefab is not assigned.
        /// </summary>
        PopupView ShowPopup (PopupView prefab)
        {
            if (prefab == null) {
                return null;
            }
            
            // The popup is returned right away, before it opens if another popup is still current.
            var popup = Instantiate(prefab) as PopupView;
            
            InitPopup(popup);
            AddPopupToQueue(popup);
            
            return popup;
        }
        
        void InitPopup (PopupView popup)
        {
            // Setting the parent keeps world scale in Unity, so the local scale is set back to one
            // afterwards.
            popup.transform.parent = popupsContainer;
            popup.transform.localScale = Vector3.one;
            
            popup.Reset();
            
            CreateEventListenersForPopup(popup);
        }
        
        void SendPopupOpenEvent (PopupView popup)
        {
            if (PopupOpen != null) {
                PopupOpen(popup);
            }
        }

        void SendPopupClosedEvent (PopupView popup)
        {
            if (PopupClose != null) {
                PopupClose(popup);
            }
        }
        
        void RemovePopup (PopupView popup)
        {
            SendPopupClosedEvent(popup);
            
            RemoveEventListenersForPopup(popup);
            // Destruction is delayed by 0.2 seconds, so the popup object stays in the scene
            // briefly after Closed fires.
            Destroy(popup.gameObject, 0.2f);
        }

        #region Popups queue management
        
        /// <summary>
        /// Example: with A current and B requested, B is queued. If A is skippable, A is closed and
        /// its Closing event opens B; otherwise B waits until A closes on its own. With no current
        /// popup, the queue-started event fires and B opens at once.
        /// </summary>
        void AddPopupToQueue (PopupView popup)
        {
            _popupsQueue.Enqueue(popup);
            
            if (_currentPopup != null) {
                if (_currentPopup.Skippable) {
                    _currentPopup.Close();
                }
            }
            else {
                if (PopupQueueStarted != null) {
                    PopupQueueStarted();
                }
                ProcessQueue();
            }
        }
        
        /// <summary>
        /// Called when a popup is queued while none is current, and whenever a popup begins
        /// closing. A dequeued null entry opens nothing.
        /// </summary>
        void ProcessQueue ()
        {
            if (_popupsQueue.Count > 0) {
                var popup = _popupsQueue.Dequeue();
                if (popup != null) {
                    _currentPopup = popup;
                    
                    popup.Open();
                    
                    SendPopupOpenEvent(popup);
                }
            }
            else {
                // An empty queue ends the run: the background is hidden, current is cleared so the
                // next request starts a new run, and queue-ended is raised.
                ZedLogger.Log("Popups queue is empty.");

                HidePopupBackground();
                
                _currentPopup = null;
                
                if (PopupQueueEnded != null) {
                    PopupQueueEnded();
                }
            }
        }
        
        #endregion

        #region Popup events handling

        /// <summary>
        /// Each handler removes itself from the view the first time it fires, so each event is
        /// handled once per popup.
        /// </summary>
        void CreateEventListenersForPopup (PopupView popup)
        {
            popup.Opening += HandlePopupViewOpening;
            popup.Closing += HandlePopupViewClosing;
            popup.Closed += HandlePopupViewClosed;
        }
        
        void RemoveEventListenersForPopup (PopupView popup)
        {
            popup.Opening -= HandlePopupViewOpening;
            popup.Closing -= HandlePopupViewClosing;
            popup.Closed -= HandlePopupViewClosed;
        }

        /// <summary>
        /// The background is shown each time a popup starts opening. It is hidden only when the
        /// queue runs dry.
        /// </summary>
        void HandlePopupViewOpening (View view)
        {
            if (view != null) {
                view.Opening -= HandlePopupViewOpening;
            }
            
            ShowPopupBackground();
        }
        
        /// <summary>
        /// The next popup opens while this one is still closing, before its Closed event fires.
        /// </summary>
        void HandlePopupViewClosing (View view)
        {
            if (view != null) {
                view.Closing -= HandlePopupViewClosing;
            }
            
            ProcessQueue();
        }

        void HandlePopupViewClosed (View view)
        {
            if (view != null) {
                view.Closed -= HandlePopupViewClosed;
            }

            // The second removal in RemovePopup has no effect, because removing a handler that is
            // not subscribed does nothing in C#.
            RemovePopup(view as PopupView);
        }
        
        #endregion
        
        #region Popup background management

        /// <summary>
        /// Built once at startup from its prefab. Only its local z is changed, to 2; its x and y
        /// stay as instantiated.
        /// </summary>
        void CreatePopupBackground ()
        {
            _background = Instantiate(backgroundViewPrefab) as PopupBackgroundView;
            _background.transform.parent = popupsContainer;
            
            var placeOnScreen = _background.transform.localPosition;
            placeOnScreen.z = 2F;
            _background.transform.localPosition = placeOnScreen;
        
            _background.Reset();
        }
        
        void ShowPopupBackground ()
        {
            _background.Open();
        }
        
        void HidePopupBackground ()
        {
            _background.Close();
        }

        #endregion
        
        /// <summary>
        /// Set in Initialize; null before any manager's Start has run.
        /// </summary>
        public static PopupManagerController Instance {get{return _instance;}}
        
    }
}
