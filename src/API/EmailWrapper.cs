/*
 * Lets the game share through the device's e-mail composer under the common social interface. Init
 * subscribes once to the composer's close event; Compose raises SharingStarted, marks a share as
 * open and shows the composer; the close handler ends that share with SharingFinished.
 */
using System;

namespace OBTARO.Facemania.API
{
	/// <summary>
	/// Shares through the device's e-mail composer. There is no login: it counts as logged in when
	/// the device can send e-mail.
	/// </summary>
	public class EmailWrapper : ISocialWrapperInterface, IBaseInterface
	{
		private bool _initialized = false;
		/// <summary>
		/// Set only while a composer opened here is showing, so a close event from elsewhere
		/// reports nothing.
		/// </summary>
		private bool _composing = false;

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
				_initialized = true;
			}
		}

		public void Destroy()
		{
			// _initialized stays set, so a later Init does not subscribe again.
			RemoveEventListeners();
		}

		public void Login()
		{
		}

		public void Logout()
		{
		}

		public bool LoggedIn
		{
			get
			{
				return EtceteraAndroid.isEmailAvailable();
			}
		}

		public bool NativeSupport
		{
			get
			{
				return true;
			}
		}

		public void PostTextAndImage(string subject, string text, string imagePath, byte[] image)
		{
			Compose(subject, text, imagePath);
		}

		public void Share(string link, string name, string caption, string description, string pictureURL)
		{
			// The share name becomes the subject, and the body is the description, a line break
			// and the link, with no attachment.
			Compose(name, description + "\n" + link, null);
		}

		public void ShareInBackground(string link, string name, string caption, string description, string pictureURL)
		{

		}

		public void PostProgress(string message, string link, string linkName, string linkToImage, string caption)
		{

		}

		/// <summary>
		/// Sharing finishes when the player leaves the composer.
		/// </summary>
		private void Compose(string subject, string text, string attachmentPath)
		{
			if (LoggedIn)
			{
				if (SharingStarted != null)
				{
					SharingStarted();
				}
				_composing = true;
				// The recipient is left empty.
				EtceteraAndroid.showEmailComposer(string.Empty, subject, text, false, attachmentPath);
			}
			else
			{
				if (SharingNotAvailable != null)
				{
					SharingNotAvailable(SocialMedia.Email);
				}
			}
		}

		private void CreateEventListeners()
		{
			EtceteraAndroidManager.emailComposerClosedEvent += OnEmailComposerClosedEvent;
		}

		private void RemoveEventListeners()
		{
			EtceteraAndroidManager.emailComposerClosedEvent -= OnEmailComposerClosedEvent;
		}

		private void OnEmailComposerClosedEvent()
		{
			// SharingFinished always reports true, since the close event carries no result.
			if (_composing)
			{
				_composing = false;
				if (SharingFinished != null)
				{
					SharingFinished(true);
				}
			}
		}
	}
}
