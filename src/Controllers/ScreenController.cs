/*
 * Base class for screen controllers that ties Unity's lifecycle to a fixed sequence. Awake resets
 * the push counter, checks required references and, only if all are set, runs Initialize.
 * Initialize subscribes listeners, initializes the APIs and localizes the UI. Update forwards to
 * UpdateState, whose default maps Escape to a BackButtonClick message, and OnDestroy removes the
 * listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTARO.Facemania.API;

namespace OBTARO.Facemania.Controllers
{
    public abstract class ScreenController : MonoBehaviour
    {
        protected abstract bool CheckSettings ();
        protected abstract void CreateEventListeners ();
        protected abstract void RemoveEventListeners ();

        public void Awake ()
        {
            Init();
        }

        public void OnDestroy ()
        {
            RemoveEventListeners();
        }

        public void Update ()
        {
            UpdateState();
        }
        
        public void OnApplicationPause (bool pause)
        {
            // Resuming the app resets the push notification counter again.
            if (!pause) {
                APIManager.Instance.ResetPushNotificationsCounter();
            }
        }

        void Init ()
        {
            APIManager.Instance.ResetPushNotificationsCounter();
            if (CheckSettings()) {
                Initialize();
            }
        }
        
        protected virtual void Initialize ()
        {
            CreateEventListeners();
            APIManager.Instance.InitAll();
            
            Tortavel.Localisation.LocalizationManager.Instance.LocalizeNGUI();
        }
        
        /// <summary>
        /// Logs each null entry's key as a warning, returns false if any entry was null, and
        /// empties the dictionary.
        /// </summary>
        protected bool CheckForNull (Dictionary<string, UnityEngine.Object> objectsToCheck)
        {
            var result = true;
            foreach (var pair in objectsToCheck) {
                if (pair.Value == null) {
                    ZedLogger.LogWarning(pair.Key);
                    result = false;
                }
            }
            objectsToCheck.Clear();
            return result;
        }
        
        protected virtual void UpdateState ()
        {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // SendMessage calls a method of this name on every component of the object,
                // private ones included, which is how each screen's BackButtonClick is reached.
                gameObject.SendMessage("BackButtonClick", null);
            }
        }
    }
}
