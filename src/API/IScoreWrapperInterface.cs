using System;

namespace OBTARO.Facemania.API
{
	public interface IScoreWrapperInterface
	{
		event Action PlayerLoggedIn;

		void Init();

		void RequestAuthorisation();

		void Login();

		/// <summary>
		/// True when a share should be posted (a new unlock).
		/// </summary>
		bool UnlockAchievement(string achievementID);

		bool UnlockAchievement(int achievementID);

		void RestoreAchievement(int achievementID);

		void SubmitScore(int score, int leaderboardID);

		void DisplayAchievementsList();

		void DisplayLeaderboardsList();

		void DisplayDefaultView();

		/// <summary>
		/// Whether the service shows its own notification when an achievement is unlocked.
		/// </summary>
		bool HasNotifications { get; }

		bool IsLoggedIn { get; }
	}
}
