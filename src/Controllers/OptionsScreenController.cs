/*
 * Drives the options screen, which switches between a main settings view, a language list and a
 * debug view. One flag records whether the main view is showing. Initialization rebuilds the
 * language buttons from game data and hides the banner ad, and in non-development builds Start
 * removes the debug view and its button. Language and debug-level choices from the views become
 * player data changes or a gameplay scene load. The reset button asks for confirmation before
 * resetting player progress.
 */
using UnityEngine;
using System.Collections.Generic;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Controllers;
using OBTARO.Facemania.Models;
using OBTARO.Facemania.Views;

namespace OBTARO.Facemania.Controllers
{
    public class OptionsScreenController : ScreenController
    {
        public MainSettingsView mainSettingsView;
        public LanguagesListView languagesView;
        public DebugSettingsView debugView;
        public PopupManagerController popupsManager;

        /// <summary>
        /// True while the main settings view is the visible sub-screen. BackButtonClick uses it to
        /// choose between leaving the scene and returning to the main view.
        /// </summary>
        bool _mainScreenOpen = true;

        protected override void Initialize ()
        {
            // The list is reset before one button per language is created, keyed by the language
            // id and labelled with its native title.
            languagesView.Reset();
            foreach (LanguageData lang in GameDataController.Instance.GetAllLanguages()) {
                languagesView.CreateLanguageButton(lang.id, lang.nativeTitle);
            }
            
            APIManager.Instance.Ads.HideSmallBanner();
            
            base.Initialize();
        }

        /// <summary>
        /// Runs after Awake has already initialized the screen. The debug view is optional; outside
        /// development builds it is destroyed together with the main view's debug button.
        /// </summary>
        void Start ()
        {
            if (debugView != null) {
                if (!GlobalSettings.Instance.DevelopmentBuild) {
                    Destroy(debugView.gameObject);
                    mainSettingsView.RemoveDebugButton();
                }
                else {
                    debugView.Reset();
                }
            }
        }

        protected override bool CheckSettings ()
        {
            var objectsToCheck = new Dictionary<string, UnityEngine.Object> {
                                    {"Main settings view is not set for UI.", mainSettingsView}, 
                                    {"Languages view is not set for UI.", languagesView}};
            return CheckForNull(objectsToCheck);
        }
        
        void ShowLanguageSelectionScreen ()
        {
            mainSettingsView.Close();
            // debugView may be unassigned or destroyed in Start, so it is null-checked each time
            // it is used.
            if (debugView != null) {
                debugView.Close();
            }
            languagesView.Open();
            _mainScreenOpen = false;
        }

        void ShowDebugScreen ()
        {
            mainSettingsView.Close();
            languagesView.Close();
            if (debugView != null) {
                debugView.Open();
            }
            _mainScreenOpen = false;
        }

        /// <summary>
        /// On the main view, back leaves for the main menu scene. From either sub-screen it closes
        /// both sub-screens and reopens the main settings view.
        /// </summary>
        void BackButtonClick ()
        {
            if (_mainScreenOpen) {
                ScenesManager.Instance.ShowMainMenuScene();
            }
            else {
                languagesView.Close();
                if (debugView != null) {
                    debugView.Close();
                }
                mainSettingsView.Open();
                _mainScreenOpen = true;
            }
        }

        void ResetButtonClick (GameObject button)
        {
            // The handlers are attached to the popup's Closed event, so they stay in place until
            // it has finished closing.
            var popup = popupsManager.ShowConfirmResetProgressPopup();
            popup.Closed += OnResetProgressPopupClose;
            popup.Confirmed += OnResetProgressConfirm;
        }

        void CreditsButtonClick (GameObject button)
        {
            ScenesManager.Instance.ShowCreditsScene();
        }

        protected override void CreateEventListeners ()
        {
            languagesView.ChangeLanguage += OnChangeLanguage;
            
            if (debugView != null) {
                debugView.DebugLevel += OnDebugLevel;
            }
        }

        protected override void RemoveEventListeners ()
        {
            languagesView.ChangeLanguage -= OnChangeLanguage;
            
            if (debugView != null) {
                debugView.DebugLevel -= OnDebugLevel;
            }
        }
        
        #region Event Handling

        /// <summary>
        /// Unknown ids are ignored. Player data stores the language's code, not its id.
        /// </summary>
        void OnChangeLanguage (int id)
        {
            var lang = GameDataController.Instance.GetLanguageWithID(id);
            if (lang != null) {
                PlayerDataController.Instance.ChangeLanguage(lang.code);
            }
        }
        
        /// <summary>
        /// The id is only checked for existence; the gameplay scene is then loaded with that same
        /// id.
        /// </summary>
        void OnDebugLevel (int id)
        {
            var lvl = GameDataController.Instance.GetLevelWithID(id);
            if (lvl != null) {
                ScenesManager.Instance.ShowGameplaySceneWithLevel(id);
            }
        }

        void OnResetProgressConfirm ()
        {
            PlayerDataController.Instance.Reset();
        }
        
        void OnResetProgressPopupClose (View view)
        {
            var popup = view as ConfirmResetProgressPopupView;
            
            popup.Closed -= OnResetProgressPopupClose;
            popup.Confirmed -= OnResetProgressConfirm;
        }
        
        #endregion
    }
}
