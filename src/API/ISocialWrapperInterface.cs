using System;

namespace OBTARO.Facemania.API
{
	public interface ISocialWrapperInterface
	{
		event Action SharingStarted;
		event Action<bool> SharingFinished;
		event Action<SocialMedia> SharingNotAvailable;
		event Action<SocialMedia, bool> LoginFinished;

		void Init();

		void Login();

		void Logout();

		bool LoggedIn { get; }

		/// <summary>
		/// Whether the medium has its own share screen; otherwise the game shows its share popup.
		/// </summary>
		bool NativeSupport { get; }

		void PostTextAndImage(string subject, string text, string imagePath, byte[] image);

		void Share(string link, string name, string caption, string description, string pictureURL);

		/// <summary>
		/// Posts, if the medium can, without the sharing events.
		/// </summary>
		void ShareInBackground(string link, string name, string caption, string description, string pictureURL);

		void PostProgress(string message, string link, string linkName, string linkToImage, string caption);
	}
}
