/*
 * Provides a singleton score and achievement service behind the score-wrapper interface. Init
 * calls CreateEventListeners before Login. The achievement and score methods each check the
 * private Enabled flag first. The integer overload of UnlockAchievement turns its number into a
 * string ID through GetAchivementID, then passes it to the string overload.
 */
using System;
using UnityEngine;

namespace OBTARO.Facemania.API
{
	public class GameCenterWrapper : SimpleSingleton<GameCenterWrapper>,IScoreWrapperInterface
	{
		public GameCenterWrapper()
		{
		}

		public event Action PlayerLoggedIn;

		public void Init()
		{
			CreateEventListeners();
			Login();
		}

		public void RequestAuthorisation()
		{
			
		}

		public void Login()
		{

			
		}


		
		public bool UnlockAchievement(int achievementID)
		{
			if (!Enabled) return false;

			// A null mapped ID returns false without calling the string overload.
			var id = GetAchivementID(achievementID);
			if (id != null)
				return UnlockAchievement(id);

			return false;
		}
		
		public bool UnlockAchievement(string achievementID)
		{
			if (!Enabled) return false;
			

			return true;
		}
		
		public void RestoreAchievement (int achievementID)
		{
			if (!Enabled) return;

		}
		
		public void SubmitScore(int score, int leaderboardID)
		{
			if (!Enabled) return;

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

		public bool HasNotifications { get { return true; } }

		public bool IsLoggedIn { get { return false; } }

		/// <summary>
		/// This returns false, so every method that checks it returns at once: UnlockAchievement
		/// gives false, and RestoreAchievement and SubmitScore do nothing.
		/// </summary>
		private bool Enabled { get { return false; } }

		
		private string GetAchivementID(int achievementID)
		{
			return null;
		}

		private string GetLeaderboardID(int leaderboardID)
		{
			return null;
		}

		protected void CreateEventListeners()
		{

		}

		protected void RemoveEventListeners()
		{
			
		}

	}
}
