/*
 * Sends login, logout, sharing and posting to one of three social wrappers, chosen by a
 * SocialMedia value: Facebook, Twitter or email. It also turns wrapper events into popups and into
 * its own events. The wrappers exist only when APIs are enabled. Otherwise the list is empty and
 * every lookup returns null, so each call logs a warning and does nothing, and LoggedIn returns
 * false. The constructor fills _wrappers before calling Init, because both CreateEventListeners
 * and Init's loop go over that list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OBTARO.Facemania;
using OBTARO.Facemania.Controllers;

namespace OBTARO.Facemania.API
{
	public class SocialController : APIController
	{
		public event Action SharingStarted;
		public event Action<bool> SharingFinished;
		public event Action<SocialMedia, bool> LoginFinished;

		/// <summary>
		/// The three media fields and _wrappers hold the same objects. The fields serve lookup by
		/// media, and the list serves the Init and listener loops.
		/// </summary>
		private ISocialWrapperInterface _facebook = null;
		private ISocialWrapperInterface _twitter = null;
		private ISocialWrapperInterface _email = null;
		private List<ISocialWrapperInterface> _wrappers = null;
		
		public SocialController()
		{
			// The list is created even when APIs are disabled, so the loops in Init and
			// CreateEventListeners go over an empty list instead of null.
			_wrappers = new List<ISocialWrapperInterface>();

			if (SimpleSingleton<GlobalSettings>.Instance.APIsEnabled)
			{
				_facebook = new FacebookWrapper();
				_twitter = new TwitterWrapper();
				_email = new EmailWrapper();
				
				_wrappers.Add(_facebook);
				_wrappers.Add(_twitter);
				_wrappers.Add(_email);
			}

			Init();
		}

		/*****************************************************************/
		/***********************   Initialization   **********************/
		/*****************************************************************/
		public override void Init()
		{
			if (!_initialized)
			{
				// Each wrapper gets its event handlers before its own Init runs, so events raised
				// during initialisation reach this controller.
				CreateEventListeners();
				
				foreach (ISocialWrapperInterface wrapper in _wrappers)
				{
					wrapper.Init();
				}
				
				_initialized = true;
			}
		}

		/*****************************************************************/
		/************************   Login/Logout   ***********************/
		/*****************************************************************/
		public void Login(SocialMedia media)
		{
			// The lookup returns null for unsupported media, and for every media when APIs are
			// disabled.
			ISocialWrapperInterface wrapper = WrapperForMedia(media);
			
			if (wrapper != null)
			{
				wrapper.Login();
			}
			else
			{
				ZedLogger.LogWarning("No wrapper for media: " + media);
			}
		}
		
		public void Logout(SocialMedia media)
		{
			ISocialWrapperInterface wrapper = WrapperForMedia(media);
			
			if (wrapper != null)
			{
				wrapper.Logout();
			}
			else
			{
				ZedLogger.LogWarning("No wrapper for media: " + media);
			}
		}

		/// <summary>
		/// With no wrapper this logs a warning and reports the media as not logged in.
		/// </summary>
		public bool LoggedIn(SocialMedia media)
		{
			ISocialWrapperInterface wrapper = WrapperForMedia(media);
			
			if (wrapper != null)
			{
				return wrapper.LoggedIn;
			}
			else
			{
				ZedLogger.LogWarning("No wrapper for media: " + media);
				return false;
			}
		}

		/*****************************************************************/
		/************************   Sharing   ****************************/
		/*****************************************************************/
		public void PostTextAndImage(string subject, string text, string imagePath, byte[] image, SocialMedia media)
		{
			ISocialWrapperInterface wrapper = WrapperForMedia(media);
			
			if (wrapper != null)
			{
				wrapper.PostTextAndImage(subject, text, imagePath, image);
			}
			else
			{
				ZedLogger.LogWarning("No wrapper for media: " + media);
			}
		}
		
		public void Share(string link, string name, string caption, string description, string pictureURL, SocialMedia media)
		{
			ISocialWrapperInterface wrapper = WrapperForMedia(media);
			
			if (wrapper != null)
			{
				wrapper.Share(link, name, caption, description, pictureURL);
			}
			else
			{
				ZedLogger.LogWarning("No wrapper for media: " + media);
			}
		}

		/// <summary>
		/// ScoreController uses this to share achievements without interrupting play.
		/// </summary>
		public void ShareInBackground(string link, string name, string caption, string description, string pictureURL, SocialMedia media)
		{
			ISocialWrapperInterface wrapper = WrapperForMedia(media);
			if (wrapper != null)
			{
				wrapper.ShareInBackground(link, name, caption, description, pictureURL);
			}
			else
			{
				ZedLogger.LogWarning("No wrapper for media: " + media);
			}
		}
		
		public void PostProgress(SocialMedia media)
		{
			// Posts only on every Nth counted level. With an interval of 5, a counter of 10 posts
			// and a counter of 7 does not.
			bool shouldPost = (SimpleSingleton<PlayerDataController>.Instance.GetAdsLevelCounter() % SimpleSingleton<GlobalSettings>.Instance.GetFacebookProgressPostLevelsInterval() == 0);
			
			if (shouldPost)
			{
				ISocialWrapperInterface wrapper = WrapperForMedia(media);
				
				if (wrapper != null)
				{
					// The text, link and image are fixed, whichever media is passed.
					wrapper.PostProgress("I have just completed another level in Facemania!",
	                                      "http://www.game.example",
	                                      "Play Facemania now!",
	                                      "https://files.example/u/00000000/facemania.png",
	                                      "Image");
				}
				else
				{
					ZedLogger.LogWarning("No wrapper for media: " + media);
				}
			}
		}

		/*****************************************************************/
		/************************   Support   ****************************/
		/*****************************************************************/
		public bool HasNativeSupport(SocialMedia media)
		{
			// Unlike the other methods, a missing wrapper here gives false without logging a
			// warning.
			ISocialWrapperInterface wrapper = WrapperForMedia(media);
			
			if (wrapper != null)
			{
				return wrapper.NativeSupport;
			}
			
			return false;
		}

		/*****************************************************************/
		/***********************   Event Listeners   *********************/
		/*****************************************************************/
		protected override void CreateEventListeners()
		{
			base.CreateEventListeners();
			
			// All wrappers feed the same handlers. Only SharingNotAvailable and LoginFinished say
			// which media the event came from.
			foreach (ISocialWrapperInterface wrapper in _wrappers)
			{
				wrapper.SharingStarted += OnSharingStarted;
				wrapper.SharingFinished += OnSharingFinished;
				wrapper.SharingNotAvailable += OnSharingNotAvailable;
				wrapper.LoginFinished += OnLoginFinished;
			}
		}
		
		/// <summary>
		/// The processing popup is shown before subscribers are told that sharing started.
		/// </summary>
		private void OnSharingStarted()
		{
			PopupManagerController.Instance.ShowProcessingPopup();
			
			if (SharingStarted != null)
			{
				SharingStarted();
			}
		}
		
		private void OnSharingFinished(bool result)
		{
			// A success or failure popup is shown first, then SharingFinished is raised with the
			// same result.
			if (result)
			{
				PopupManagerController.Instance.ShowSharingSuccessPopup();
			}
			else
			{
				PopupManagerController.Instance.ShowSharingFailedPopup();
			}
			
			if (SharingFinished != null)
			{
				SharingFinished(result);
			}
		}
		
		private void OnSharingNotAvailable(SocialMedia media)
		{
			// Only Email and Twitter have setup popups. For Facebook or any other media nothing is
			// shown.
			switch(media)
			{
				case SocialMedia.Email:
					PopupManagerController.Instance.ShowSetupEmailPopup();
					break;
				case SocialMedia.Twitter:
					PopupManagerController.Instance.ShowSetupTwitterPopup();
					break;
			}
		}
		
		private void OnLoginFinished(SocialMedia media, bool result)
		{
			if (LoginFinished != null)
			{
				LoginFinished(media, result);
			}
		}
		
		/*****************************************************************/
		/*****************************************************************/
		/*****************************************************************/
		protected ISocialWrapperInterface WrapperForMedia(SocialMedia media)
		{
			// Any media value not listed returns null. The three fields stay null when APIs are
			// disabled, so this method then returns null for every media value.
			switch(media)
			{
				case SocialMedia.Facebook:
					return _facebook;
				case SocialMedia.Twitter:
					return _twitter;
				case SocialMedia.Email:
					return _email;
			}
			
			return null;
		}
	}
}
