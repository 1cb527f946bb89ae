/*
 * Shows game-service buttons that depend on the score service's login state. It subscribes to the
 * PlayerLoggedIn event in Initialize and unsubscribes in OnDestroy, and OnStart syncs the buttons
 * once so they are correct before any login event arrives.
 */
using UnityEngine;

using OBTARO.Facemania.API;

namespace OBTARO.Facemania.Views
{
  public class GameServicesView : View
  {
    #region Colliders
    public GameObject googlePlusButton;
    public GameObject achievementsButton;
    public GameObject leaderboardsButton;
    #endregion

    #region Unity Methods
    private void OnDestroy()
    {
      RemoveEventListeners();
    }
    #endregion
    #region View Methods
    protected override void Initialize()
    {
			base.Initialize();

      CreateEventListeners();
    }

    protected override void OnStart()
    {
      OnPlayerLoggedIn();
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// When logged out only the Google Plus sign-in button shows; when logged in only achievements
    /// shows. Leaderboards stay hidden in both states.
    /// </summary>
    public void UpdateStatus(bool loggedIn)
    {
      NGUITools.SetActive(googlePlusButton, !loggedIn);
      NGUITools.SetActive(achievementsButton, loggedIn);
      NGUITools.SetActive(leaderboardsButton, false);
    }
    #endregion
    #region Private Methods
    private void GooglePlusButtonClick()
    {
      APIManager.Instance.Score.Login();
    }

    private void AchievementsButtonClick()
    {
      APIManager.Instance.Score.DisplayAchievementsList();
    }

    private void LeaderboardsButtonClick()
    {
      APIManager.Instance.Score.DisplayLeaderboardsList();
    }

    private void CreateEventListeners()
    {
      APIManager.Instance.Score.PlayerLoggedIn += OnPlayerLoggedIn;
    }

    private void RemoveEventListeners()
    {
      APIManager.Instance.Score.PlayerLoggedIn -= OnPlayerLoggedIn;
    }

    private void OnPlayerLoggedIn()
    {
      UpdateStatus(APIManager.Instance.Score.IsLoggedIn);
    }
    #endregion
  }
}
