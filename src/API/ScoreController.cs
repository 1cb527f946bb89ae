/*
 * Sends achievements, leaderboards and sign-in through a score wrapper. That wrapper is Google
 * Game Services when APIs are enabled and a generic wrapper otherwise, so Wrapper is never null
 * after the constructor runs. The constructor calls Init, which subscribes to the wrapper's
 * PlayerLoggedIn event before initialising it. This class then raises the login again as its own
 * PlayerLoggedIn event. Level achievements are unlocked in steps of ten levels. Each unlock the
 * wrapper reports as successful starts a background Facebook share through the APIManager's social
 * controller.
 */
using UnityEngine;
using System;
using OBTARO.Facemania;
using OBTARO.Facemania.Controllers;
using Tortavel.Localisation;

namespace OBTARO.Facemania.API
{
	public class ScoreController : APIController
	{
		/// <summary>
		/// Raised with the achievement ID only when the wrapper does not show notifications itself.
		/// </summary>
		public event Action<int> DisplayAchievementUnlockedNotification;
		public event Action PlayerLoggedIn;

		private IScoreWrapperInterface _wrapper = null;

		public ScoreController()
		{
			if (SimpleSingleton<GlobalSettings>.Instance.APIsEnabled)
			{
				_wrapper = new GoogleGameServicesWrapper();
			}
			else
			{
				_wrapper = new GenericScoreWrapper();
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
				// Listeners are attached before the wrapper's Init, so a login the wrapper reports
				// while initialising is already forwarded.
				CreateEventListeners();

				Wrapper.Init();

				_initialized = true;
			}
		}

		public void RequestAuthorisation()
		{
			Wrapper.RequestAuthorisation();
		}
		
		public void Login()
		{
			Wrapper.Login();
		}
		
		/*****************************************************************/
		/***********************   Achievements   ************************/
		/*****************************************************************/
		public void UnlockAchievement(string achievement)
		{
			Wrapper.UnlockAchievement(achievement);
		}
		
		public void UnlockAchievement(int achievementID)
		{
			Wrapper.UnlockAchievement(achievementID);
			
			// The in-game notification is used only as a fallback, so the player does not see two
			// notifications for one achievement.
			if (!Wrapper.HasNotifications)
			{
				if (DisplayAchievementUnlockedNotification != null)
				{
					DisplayAchievementUnlockedNotification(achievementID);
				}
			}
		}
		
		public void UnlockLevelRelatedAchievements(int numberOfCompletedLevels)
		{
			// The division is integer division, so 37 completed levels give 3. Achievements for
			// 10, 20 and 30 levels are then requested, and each call requests every earlier
			// milestone again.
			int totalCount = Mathf.FloorToInt(numberOfCompletedLevels / 10);
			bool result = false;
			for (int i = 0; i < totalCount; i++)
			{
				// The id is built as "Facemania_" plus the milestone plus "levelscleared", for
				// example "Facemania_30levelscleared". The multiplication is evaluated before the
				// concatenation.
				result = Wrapper.UnlockAchievement("Facemania_" + (i + 1) * 10 + "levelscleared");

				// A share is started only when the wrapper returns true for this unlock.
				if (result)
				{
					string description = SimpleSingleton<LocalizationManager>.Instance.Get("SHARE_ACHIEVEMENT", LocalizationPages.GameScreen);
					string link = "http://studio.example/Facemania/land.php";
					string pic = "http://studio.example/Facemania/facemania.png";
					SimpleSingleton<APIManager>.Instance.Social.ShareInBackground(link, "Facemania", "Facemania", description, pic, SocialMedia.Facebook);
				}
			}
		}
		
		public void RestoreAchievement(int achievementID)
		{
			Wrapper.RestoreAchievement(achievementID);
		}
		
		/*****************************************************************/
		/***********************   LeaderBoards   ************************/
		/*****************************************************************/
		public void SubmitTotalScore(int score)
		{
			// The total score is sent as level pack 0.
			SubmitScoreForLevelPack(score, 0);
		}

		public void SubmitScoreForLevelPack(int score, int levelpackID)
		{
		}

		public void SubmitScore(int score, int leaderboardID)
		{
			Wrapper.SubmitScore(score, leaderboardID);
		}
		
		public void DisplayAchievementsList()
		{
			Wrapper.DisplayAchievementsList();
		}
		
		public void DisplayLeaderboardsList()
		{
			Wrapper.DisplayLeaderboardsList();
		}

		public void DisplayDefaultView()
		{
			Wrapper.DisplayDefaultView();
		}

		/// <summary>
		/// Reports the wrapper's login state directly.
		/// </summary>
		public bool IsLoggedIn
		{
			get
			{
				return Wrapper.IsLoggedIn;
			}
		}

		//*******************************//
		//******  EVENT LISTENERS  ******//
		//*******************************//
		protected override void CreateEventListeners()
		{
			base.CreateEventListeners();
			
			// Hooks the wrapper's login event to OnPlayerLoggedIn, which forwards it to this
			// class's subscribers.
			Wrapper.PlayerLoggedIn += OnPlayerLoggedIn;
		}
		
		private void OnPlayerLoggedIn()
		{
			if (PlayerLoggedIn != null)
			{
				PlayerLoggedIn();
			}
		}
		
		//*****************************//
		//******  GETTER/SETTERS ******//
		//*****************************//
		protected IScoreWrapperInterface Wrapper
		{
			get
			{
				return _wrapper;
			}
		}
	}
}
