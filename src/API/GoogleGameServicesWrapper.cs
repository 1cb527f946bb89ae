using System;
using System.Collections.Generic;

namespace OBTARO.Facemania.API
{
	/// <summary>
	/// Achievements and leaderboards through Google Play games services. The service shows its own
	/// notification when an achievement is unlocked.
	/// </summary>
	public class GoogleGameServicesWrapper : IScoreWrapperInterface
	{
		// Numeric achievement ids to the service's ids; none are defined yet.
		private Dictionary<int, string> _achievementIDs = new Dictionary<int, string>();

		public event Action PlayerLoggedIn;

		public void Init()
		{
			CreateEventListeners();
			Login();
		}

		public void RequestAuthorisation()
		{
			Login();
		}

		public void Login()
		{
			PlayGameServices.authenticate();
		}

		/// <summary>
		/// Unknown ids give false.
		/// </summary>
		public bool UnlockAchievement(int achievementID)
		{
			string id;
			if (_achievementIDs.TryGetValue(achievementID, out id))
			{
				return UnlockAchievement(id);
			}

			return false;
		}

		/// <summary>
		/// True only the first time the achievement is unlocked, and only when signed in.
		/// </summary>
		public bool UnlockAchievement(string achievementID)
		{
			if (!IsLoggedIn || PlayGameServices.isAchievementUnlocked(achievementID))
			{
				return false;
			}

			PlayGameServices.unlockAchievement(achievementID);
			return true;
		}

		/// <summary>
		/// Unlocks again without reporting whether it is new.
		/// </summary>
		public void RestoreAchievement(int achievementID)
		{
			UnlockAchievement(achievementID);
		}

		public void SubmitScore(int score, int leaderboardID)
		{
		}

		public void DisplayAchievementsList()
		{
			PlayGameServices.showAchievements();
		}

		public void DisplayLeaderboardsList()
		{
			PlayGameServices.showLeaderboards();
		}

		public void DisplayDefaultView()
		{
			DisplayAchievementsList();
		}

		public bool HasNotifications { get { return true; } }

		public bool IsLoggedIn { get { return PlayGameServices.isSignedIn(); } }

		protected void CreateEventListeners()
		{
			GPGManager.authenticationSucceededEvent += OnAuthenticationSucceededEvent;
		}

		private void OnAuthenticationSucceededEvent()
		{
			ZedLogger.Log("OnAuthenticationSucceededEvent");
			if (PlayerLoggedIn != null)
			{
				PlayerLoggedIn();
			}
		}
	}
}
