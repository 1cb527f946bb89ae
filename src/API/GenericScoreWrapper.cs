using System;
using System.Collections.Generic;

namespace OBTARO.Facemania.API
{
	/// <summary>
	/// Used when all APIs are disabled: no score service, no login. It remembers the achievements
	/// unlocked in this session, and has no notifications of its own.
	/// </summary>
	public class GenericScoreWrapper : IScoreWrapperInterface
	{
		private List<string> _unlockedAchievements = new List<string>();

		public event Action PlayerLoggedIn;

		public void Init()
		{
		}

		public void RequestAuthorisation()
		{
		}

		public void Login()
		{
		}

		public bool UnlockAchievement(int achievementID)
		{
			return UnlockAchievement(achievementID.ToString());
		}

		/// <summary>
		/// True when the achievement was not unlocked before.
		/// </summary>
		public bool UnlockAchievement(string achievementID)
		{
			if (_unlockedAchievements.Contains(achievementID))
			{
				return false;
			}

			_unlockedAchievements.Add(achievementID);
			return true;
		}

		public void RestoreAchievement(int achievementID)
		{
			UnlockAchievement(achievementID);
		}

		public void SubmitScore(int score, int leaderboardID)
		{
		}

		public void DisplayAchievementsList()
		{
		}

		public void DisplayLeaderboardsList()
		{
		}

		public void DisplayDefaultView()
		{
		}

		public bool HasNotifications { get { return false; } }

		public bool IsLoggedIn { get { return false; } }
	}
}
