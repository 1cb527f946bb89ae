/*
 * Adapts the Facebook plugin to the common social interface. Init subscribes to the plugin's
 * session and request events and initialises the plugin once. Every post that reaches the plugin
 * first puts an entry in _requests, and each completed or failed request takes the oldest entry
 * off, so results are matched to posts purely by the order they were sent. Share and
 * PostTextAndImage raise SharingStarted and are waited for; ShareInBackground and PostProgress
 * send silently and do nothing when logged out.
 */
using System;
using System.Collections.Generic;

namespace OBTARO.Facemania.API
{
	/// <summary>
	/// Adapts the Facebook plugin to the social interface. Posts need a login; the game shows its own
	/// share popup, as there is no native share screen.
	/// </summary>
	public class FacebookWrapper : ISocialWrapperInterface, IBaseInterface
	{
		private bool _initialized = false;
		// One entry per request sent, in order: true when the player waits for its result.
		private Queue<bool> _requests = new Queue<bool>();

		public event Action Initialized;
		public event Action SharingStarted;
		public event Action<SocialMedia> SharingNotAvailable;
		public event Action<bool> SharingFinished;
		public event Action<SocialMedia, bool> LoginFinished;

		public void Init()
		{
			if (!_initialized)
			{
				CreateEventListeners();
				FacebookAndroid.init();
				_initialized = true;
			}
		}

		public void Destroy()
		{
			RemoveEventListeners();
		}

		public void Login()
		{
			FacebookAndroid.login();
		}

		public void Logout()
		{
			FacebookAndroid.logout();
		}

		public bool LoggedIn
		{
			get
			{
				return FacebookAndroid.isSessionValid();
			}
		}

		public bool NativeSupport
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// When not logged in nothing is posted: SharingNotAvailable is raised and the login starts,
		/// so the post must be sent again.
		/// </summary>
		public void PostTextAndImage(string subject, string text, string imagePath, byte[] image)
		{
			if (LoggedIn)
			{
				SendSharingStartedEvent();
				// The entry goes in before the upload starts, keeping the queue in the same order
				// as the requests.
				_requests.Enqueue(true);
				FacebookAndroid.postImage(image, text);
			}
			else
			{
				SendSharingNotAvailableEvent();
				Login();
			}
		}

		public void Share(string link, string name, string caption, string description, string pictureURL)
		{
			if (LoggedIn)
			{
				SendSharingStartedEvent();
				PostToFeed(true, null, link, name, caption, description, pictureURL);
			}
			else
			{
				SendSharingNotAvailableEvent();
				Login();
			}
		}

		public void ShareInBackground(string link, string name, string caption, string description, string pictureURL)
		{
			if (LoggedIn)
			{
				// Not waited for, so its result raises no event.
				PostToFeed(false, null, link, name, caption, description, pictureURL);
			}
		}

		public void PostProgress(string message, string link, string linkName, string linkToImage, string caption)
		{
			if (LoggedIn)
			{
				// linkName is sent as the name and linkToImage as the picture; no description is
				// sent.
				PostToFeed(false, message, link, linkName, caption, null, linkToImage);
			}
		}

		private void PostToFeed(bool waitedFor, string message, string link, string name, string caption, string description, string pictureURL)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			// Message and description go in only when not null; link, name, caption and picture
			// are always added, even when null.
			if (message != null)
			{
				parameters.Add("message", message);
			}
			parameters.Add("link", link);
			parameters.Add("name", name);
			parameters.Add("caption", caption);
			if (description != null)
			{
				parameters.Add("description", description);
			}
			parameters.Add("picture", pictureURL);

			// Queued before the request is sent, so an early result still finds its entry.
			_requests.Enqueue(waitedFor);
			FacebookAndroid.graphRequest("me/feed", "POST", parameters);
		}

		private void CreateEventListeners()
		{
			FacebookManager.sessionOpenedEvent += OnFacebookSessionOpenedEvent;
			FacebookManager.requestCompletedEvent += OnFacebookRequestCompletedEvent;
			FacebookManager.requestFailedEvent += OnFacebookRequestFailedEvent;
		}

		private void RemoveEventListeners()
		{
			FacebookManager.sessionOpenedEvent -= OnFacebookSessionOpenedEvent;
			FacebookManager.requestCompletedEvent -= OnFacebookRequestCompletedEvent;
			FacebookManager.requestFailedEvent -= OnFacebookRequestFailedEvent;
		}

		private void OnFacebookSessionOpenedEvent()
		{
			ZedLogger.Log("OnFacebookSessionOpenedEvent");
			// Only a successful session opening is reported here, and always with true.
			if (LoginFinished != null)
			{
				LoginFinished(SocialMedia.Facebook, true);
			}
		}

		private void OnFacebookRequestCompletedEvent(object result)
		{
			ZedLogger.Log("OnFacebookRequestCompletedEvent: " + result);
			SendRequestResult(true);
		}

		private void OnFacebookRequestFailedEvent(string error)
		{
			ZedLogger.Log("OnFacebookRequestFailedEvent: " + error);
			SendRequestResult(false);
		}

		/// <summary>
		/// Only a request the player waits for reports its result.
		/// </summary>
		private void SendRequestResult(bool result)
		{
			// Each result takes one entry, even when no one listens. For a background share
			// followed by a share, the queue holds false then true: the first result raises
			// nothing and the second raises SharingFinished. A result with an empty queue is
			// ignored.
			if (_requests.Count > 0 && _requests.Dequeue() && SharingFinished != null)
			{
				SharingFinished(result);
			}
		}

		private void SendSharingStartedEvent()
		{
			if (SharingStarted != null)
			{
				SharingStarted();
			}
		}

		private void SendSharingNotAvailableEvent()
		{
			if (SharingNotAvailable != null)
			{
				SharingNotAvailable(SocialMedia.Facebook);
			}
		}
	}
}
