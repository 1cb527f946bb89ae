/*
 * Connects a Twitter plugin to the app's social sharing interface. Init subscribes to static
 * TwitterManager events and initializes TwitterCombo once. The post methods check login first: if
 * logged in they raise SharingStarted and post through TwitterAndroid, otherwise they raise
 * SharingNotAvailable and open the login dialog. The plugin's callbacks are turned into this
 * class's events: a login success raises Initialized, a login failure raises LoginFinished with
 * false, and request or tweet-sheet results raise SharingFinished. Destroy detaches those
 * handlers.
 */
using UnityEngine;
using OBTARO.Facemania.API;

namespace OBTARO.Facemania.API {
	public class TwitterWrapper : ISocialWrapperInterface, IBaseInterface {

		private const string consumerKey = "YOUR_TWITTER_CONSUMER_KEY";
		private const string consumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
		
		/// <summary>
		/// Guards Init so the handlers are attached and the plugin is initialized only once; a
		/// second attach would raise every event twice.
		/// </summary>
		private bool _initialized = false;

		public event System.Action Initialized;
		public event System.Action SharingStarted;
		public event System.Action<SocialMedia> SharingNotAvailable;
		public event System.Action<bool> SharingFinished;
		public event System.Action<SocialMedia, bool> LoginFinished;

		public TwitterWrapper(){
		}

		public void Init() {
			if (!_initialized) {
				CreateEventListeners();

				TwitterCombo.init(consumerKey, consumerSecret);
				_initialized = true;
			}
		}

		/// <summary>
		/// Only detaches handlers; _initialized stays true, so a later Init does not attach them
		/// again.
		/// </summary>
		public void Destroy() {
			RemoveEventListeners();
		}

		public void Login() {
			TwitterCombo.showLoginDialog();
		}
		
		public void Logout() {
			
		}
		
		/// <summary>
		/// subject and imagePath are not used; only text and the raw image bytes are posted. The
		/// outcome arrives later as SharingFinished through the request callbacks. When not logged
		/// in, the post is dropped rather than queued until after login.
		/// </summary>
		public void PostTextAndImage(string subject, string text, string imagePath, byte[] image) {
			if(CanTweet) {
				this.SendSharingStartedEvent();
				TwitterAndroid.postStatusUpdate(text, image);
			} else {
				this.SendSharingNotAvailableEvent();
				this.Login();
			}
		}

		/// <summary>
		/// Only description and pictureURL are tweeted, joined by a space, with no image: "Great"
		/// and "pic" become "Great pic". link, name and caption are not used.
		/// </summary>
		public void Share(string link, string name, string caption, string description, string pictureURL) {
			if(CanTweet) {
				this.SendSharingStartedEvent();
				TwitterAndroid.postStatusUpdate(description+" "+pictureURL, null);
			} else {
				this.SendSharingNotAvailableEvent();
				this.Login();
			}
		}

		public void ShareInBackground (string link, string name, string caption, string description, string pictureURL) {

		}

		public void PostProgress(string message, string link, string linkName, string linkToImage, string caption) {

		}

		public bool LoggedIn {
			get {
				return TwitterCombo.isLoggedIn();
			}
		}

		/// <summary>
		/// Uses the same login check as LoggedIn, so both values always agree.
		/// </summary>
		public bool CanTweet {
			get {
				return TwitterCombo.isLoggedIn();
			}
		}

		public bool NativeSupport {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// The static events hold references to this instance until RemoveEventListeners runs.
		/// </summary>
		void CreateEventListeners() {			
			TwitterManager.loginFailedEvent += OnTwitterLoginFailedEvent;
			TwitterManager.loginSucceededEvent += OnTwitterLoginSucceededEvent;
			TwitterManager.requestDidFailEvent += OnTwitterRequestDidFailEvent;
			TwitterManager.requestDidFinishEvent += OnTwitterRequestDidFinishEvent;
			TwitterManager.tweetSheetCompletedEvent += OnTwitterTweetSheetCompletedEvent;
		}
		
		void RemoveEventListeners() {
			TwitterManager.loginFailedEvent -= OnTwitterLoginFailedEvent;
			TwitterManager.loginSucceededEvent -= OnTwitterLoginSucceededEvent;
			TwitterManager.requestDidFailEvent -= OnTwitterRequestDidFailEvent;
			TwitterManager.requestDidFinishEvent -= OnTwitterRequestDidFinishEvent;
			TwitterManager.tweetSheetCompletedEvent -= OnTwitterTweetSheetCompletedEvent;
		}

		private void OnTwitterLoginFailedEvent(string message) {
			ZedLogger.Log("OnTwitterLoginFailedEvent: "+message);
			this.SendLoginFailedEvent();
		}
		
		/// <summary>
		/// A successful login is reported through Initialized, not LoginFinished.
		/// </summary>
		private void OnTwitterLoginSucceededEvent(string message) {
			ZedLogger.Log("OnTwitterLoginSucceededEvent: "+message);
			this.SendInitializedEvent();
		}
		
		private void OnTwitterRequestDidFailEvent(string message) {
			ZedLogger.Log("OnTwitterRequestDidFailEvent: "+message);
			this.SendSharingFailedEvent();
		}
		
		/// <summary>
		/// Any non-null result counts as a successful share, and null counts as a failure.
		/// </summary>
		private void OnTwitterRequestDidFinishEvent(object result) {
			ZedLogger.Log("OnTwitterRequestDidFinishEvent: "+result);
			if(result != null) {
				this.SendSharingSuccessEvent();
			} else {
				this.SendSharingFailedEvent();
			}
		}

		private void OnTwitterTweetSheetCompletedEvent(bool result) {
			if(result) {
				this.SendSharingSuccessEvent();
			} else {
				this.SendSharingFailedEvent();
			}
		}
		
		/// <summary>
		/// Each Send helper skips raising its event when it has no subscribers.
		/// </summary>
		private void SendInitializedEvent() {
			if(this.Initialized != null) {
				this.Initialized();
			}
		}
		
		private void SendSharingSuccessEvent() {
			if(this.SharingFinished != null) {
				this.SharingFinished(true);
			}
		}
		
		private void SendSharingFailedEvent() {
			if(this.SharingFinished != null) {
				this.SharingFinished(false);
			}
		}
		
		private void SendSharingNotAvailableEvent() {
			if(this.SharingNotAvailable != null) {
				this.SharingNotAvailable(SocialMedia.Twitter);
			}
		}
		
		private void SendSharingStartedEvent() {
			if(this.SharingStarted != null) {
				this.SharingStarted();
			}
		}
		
		private void SendLoginSuccessEvent() {
			if(this.LoginFinished != null) {
				this.LoginFinished(SocialMedia.Facebook, true);
			}
		}
		
		private void SendLoginFailedEvent() {
			if(this.LoginFinished != null) {
				this.LoginFinished(SocialMedia.Twitter, false);
			}
		}
	}
}
