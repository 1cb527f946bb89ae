/*
 * Drives the main menu screen. On initialization it sets the Facebook button from the current
 * login state, fills the build label only in development builds and removes the game center
 * button. It reacts to store initialization by showing ads, and to social login results by
 * refreshing the button and granting a reward. It also toggles Facebook login when the button view
 * asks for it. The Escape-driven BackButtonClick opens a quit confirmation through the popup
 * manager.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Controllers;
using OBTARO.Facemania.Views;

namespace OBTARO.Facemania.Controllers
{
    public class MenuScreenController : ScreenController
    {
        public UILabel buildLabel;
        public FacebookLoginView facebookLoginView;
        public PopupManagerController popupsManager;
        public GameObject gameCenterButton;
        public GameObject gameServicesButton;

        float _adsTimer = 0F;
        bool _adDisplayed = false;

        protected override void UpdateState ()
        {
            base.UpdateState ();
        }

        protected override void Initialize ()
        {
            // The button is first set to logged out, then set again from the actual state queried
            // from the social API.
            UpdateFacebookButtonState(false);
            
            bool logged = APIManager.Instance.Social.LoggedIn(SocialMedia.Facebook);
            UpdateFacebookButtonState(logged);
            
            // The base call subscribes this class's listeners and calls APIManager.InitAll, so
            // store and login events raised after it reach the handlers below.
            base.Initialize();
            
            if (GlobalSettings.Instance.DevelopmentBuild) {
                buildLabel.text = GlobalSettings.Instance.GetBuildNumberString();
            }
            else {
                buildLabel.text = string.Empty;
            }

            // The game center button object is destroyed on every initialization, whatever the
            // build type.
            Destroy(gameCenterButton);
        }

        /// <summary>
        /// Only the Facebook login view is required. If it is missing, a warning is logged and the
        /// base class skips Initialize.
        /// </summary>
        protected override bool CheckSettings ()
        {
            var objectsToCheck = new System.Collections.Generic.Dictionary<string, UnityEngine.Object> {{"Facebook button view is not set for UI.", facebookLoginView}};
            return CheckForNull(objectsToCheck);
        }

        protected override void CreateEventListeners ()
        {
            APIManager.Instance.Store.Initialized += OnStoreInitialzed;
            APIManager.Instance.Social.LoginFinished += OnSocialLoginFinished;
            
            facebookLoginView.Login += OnFacebookLoginRequest;
        }

        protected override void RemoveEventListeners ()
        {
            APIManager.Instance.Store.Initialized -= OnStoreInitialzed;
            APIManager.Instance.Social.LoginFinished -= OnSocialLoginFinished;
            
            facebookLoginView.Login -= OnFacebookLoginRequest;
        }
        
        /// <summary>
        /// Runs once the store reports it is ready: boot-up ads are shown first, then the small
        /// banner with a false argument.
        /// </summary>
        void OnStoreInitialzed ()
        {
            APIManager.Instance.Ads.ShowBootupAds();
            APIManager.Instance.Ads.ShowSmallBanner(false);
        }
        
        /// <summary>
        /// Only Facebook results are handled; other media fall through the switch with no effect.
        /// On success, the reward amount from global settings is passed to player data.
        /// </summary>
        void OnSocialLoginFinished (SocialMedia media, bool result)
        {
            switch (media) {
                case SocialMedia.Facebook : {
                    UpdateFacebookButtonState(result);
                    if (result) {
                        PlayerDataController.Instance.RewardForFacebookLogin(GlobalSettings.Instance.GetFacebookLoginReward());
                    }
                    break ;
                }
            }
        }
        
        /// <summary>
        /// Toggles the login. A logged-in user is logged out and the button is updated at once. A
        /// login request only starts the process, and the button changes later in
        /// OnSocialLoginFinished.
        /// </summary>
        void OnFacebookLoginRequest ()
        {
            if (APIManager.Instance.Social.LoggedIn(SocialMedia.Facebook)) {
                APIManager.Instance.Social.Logout(SocialMedia.Facebook);
                UpdateFacebookButtonState(false);
            }
            else {
                APIManager.Instance.Social.Login(SocialMedia.Facebook);
            }
        }

        void AchievementsButtonClick ()
        {
            APIManager.Instance.Score.DisplayAchievementsList();
        }
        
        #region Popups events handling
        
        /// <summary>
        /// Both handlers are removed as soon as the popup starts closing, so a confirmation raised
        /// after closing begins does not quit.
        /// </summary>
        void OnQuitPopupClose (View view)
        {
            var popup = view as ConfirmQuitPopupView;
            
            popup.Closing -= OnQuitPopupClose;
            popup.Confirmed -= OnQuitPopupConfirmed;
        }
        
        void OnQuitPopupConfirmed ()
        {
            Application.Quit();
        }
        
        #endregion
        
        /// <summary>
        /// Reached through the Escape key handling in ScreenController.UpdateState, which sends
        /// this method name as a message to the object.
        /// </summary>
        void BackButtonClick ()
        {
            var popup = popupsManager.ShowConfirmQuitPopup();
            popup.Closing += OnQuitPopupClose;
            popup.Confirmed += OnQuitPopupConfirmed;
        }
        
        void PlayButtonClick (GameObject button)
        {
            ScenesManager.Instance.ShowGameplayScene();
        }
        
        void OptionsButtonClick (GameObject button)
        {
            ScenesManager.Instance.ShowOptionsScene();
        }
        
        void MoreGamesButtonClick (GameObject button)
        {
            APIManager.Instance.Ads.ShowMoreGames();
        }
        
        /// <summary>
        /// The view receives both the login state and whether the Facebook reward was already
        /// granted.
        /// </summary>
        void UpdateFacebookButtonState (bool state)
        {
            facebookLoginView.SetLoginState(state, PlayerDataController.Instance.RewardedForFacebookLogin);
        }
    }
}
