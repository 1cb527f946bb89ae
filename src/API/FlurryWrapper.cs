/*
 * Adapts the Flurry Android plugin to the game's ads and analytics interfaces. Init starts one
 * Flurry session and raises Initialized. The Log methods turn game values into string-keyed
 * parameter dictionaries and send them as named events. The private space and currency handlers
 * log each callback they receive, and three of them raise InterstitialClosed, so a caller waiting
 * on an interstitial resumes whether the ad closed or failed. The ad display methods have empty
 * bodies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;

namespace OBTARO.Facemania.API
{
    public class FlurryWrapper : SimpleSingleton<FlurryWrapper>, IAdsWrapperInterface, IAnalyticsWrapperInterface, IBaseInterface
    {
        private const string apiKey = "YOUR_FLURRY_API_KEY";
        private const string videoAdSpace = "Post Level Video";
        
        private bool _initialized = false;
        public event Action Initialized;
        
        public event Action InterstitialClosed;
        public event Action SmallBannerDisplayed;
        public event Action SmallBannerRemoved;
        
        /// <summary>
        /// Backing field for Instance, created lazily on the first read of the property.
        /// </summary>
        private static FlurryWrapper _instance;
        
        public FlurryWrapper(){}
		
		/// <summary>
		/// Returns the single instance this class builds for itself on first access; later reads
		/// return that same object.
		/// </summary>
		public static FlurryWrapper Instance {
			get {
				if(_instance == null){
					_instance = new FlurryWrapper();
				}
				return _instance;
			}
		}
		
        public void Init()
        {
            // The flag makes repeat calls do nothing, so the session starts and Initialized fires
            // at most once; handlers attached after the first call never receive it. Destroy
            // leaves the flag set, so calling Init after Destroy starts no new session.
            if(!_initialized)
            {
                CreateEventListeners();
                _initialized = true;		
                FlurryAndroid.onStartSession(apiKey, false, false);
                if(Initialized != null){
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
        
        public void LogPurchase(string item, int levelNumber, int levelID, int currencyBalance, LogScreens screen)
        {
            // Each key is added once per call, so Add never meets a duplicate. Values are the
            // decimal text of each number and the enum member name of screen, so levelNumber 12 is
            // sent as "12".
            Dictionary<string, string> logDict = new Dictionary<string, string>();
                        
            logDict.Add("item", item);
            logDict.Add("level number", levelNumber.ToString());
            logDict.Add("level ID", levelID.ToString());
            logDict.Add("currency balance", currencyBalance.ToString());
            logDict.Add("screen", screen.ToString());
    
            FlurryAndroid.logEvent("Purchase", logDict, false);
        }
        
        public void LogHintUse(string hint, int levelNumber, int levelID)
        {
            Dictionary<string, string> logDict = new Dictionary<string, string>();
                        
            logDict.Add("hint", hint);
            logDict.Add("level number", levelNumber.ToString());
            logDict.Add("level ID", levelID.ToString());
    
            FlurryAndroid.logEvent("Hint use", logDict, false);
        }
        
        public void LogLevelCompletion(int levelNumber, int levelID, int hintsUsed, int mistakes, int currencyBalance)
        {
            Dictionary<string, string> logDict = new Dictionary<string, string>();
                        
            logDict.Add("level number", levelNumber.ToString());
            logDict.Add("level ID", levelID.ToString());
            logDict.Add("hints used", hintsUsed.ToString());
            logDict.Add("mistakes", mistakes.ToString());
            logDict.Add("currency balance", currencyBalance.ToString());
    
            FlurryAndroid.logEvent("Level completed", logDict, false);
        }
        
        public void LogGameCompletion()
        {
            // Uses the overload without a parameter dictionary, since this event carries no
            // values.
            FlurryAndroid.logEvent("Game completed", false);
        }
        
        #region EventListeners
        private void CreateEventListeners()
        {
            
        }
        private void RemoveEventListeners()
        {
            
        }
        
        /// <summary>
        /// Interstitial closed normally. Listeners get the same InterstitialClosed signal as on the
        /// two failure paths below.
        /// </summary>
        void spaceDidDismissEvent(string space)
        {
            ZedLogger.Log("spaceDidDismissEvent: " + space);
            if(InterstitialClosed != null){
                InterstitialClosed();
            }
        }
        
        void spaceWillLeaveApplicationEvent(string space)
        {
            ZedLogger.Log("spaceWillLeaveApplicationEvent: " + space);
        }
        
        void spaceDidFailToRenderEvent(string space)
        {
            // A render failure is reported as a close, so the game does not keep waiting for an ad
            // that will not appear.
            ZedLogger.Log("spaceDidFailToRenderEvent: " + space);
            if(InterstitialClosed != null){
                InterstitialClosed();
            }
        }
        
        void spaceDidReceiveAdEvent(string space)
        {
            ZedLogger.Log("spaceDidReceiveAdEvent: " + space);
        }
        
        void spaceDidFailToReceiveAdEvent(string space)
        {
            // Same as the render failure, for the case where no ad arrived at all.
            ZedLogger.Log("spaceDidFailToReceiveAdEvent: " + space);
            if(InterstitialClosed != null){
                InterstitialClosed();
            }
        }
        

        void onCurrencyValueFailedToUpdateEvent(P31Error error)
        {
            ZedLogger.LogError("onCurrencyValueFailedToUpdateEvent: " + error);
        }


        void onCurrencyValueUpdatedEvent(string currency, float amount)
        {
            // Writes the currency name and amount through LogError, the same channel the failure
            // handler above uses.
            ZedLogger.LogError("onCurrencyValueUpdatedEvent. currency: " + currency + ", amount: " + amount);
        }

        private void spaceDidCollapseEvent(string space)
        {
            ZedLogger.Log("spaceDidCollapseEvent");
        }

       private void videoDidFinishEvent(string space)
        {
            ZedLogger.Log("videoDidFinishEvent: " + space);
        }
        #endregion
    }
}
