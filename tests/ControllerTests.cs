/*
 * Exercises the game's controllers directly rather than through scenes: each test first calls
 * ModelTests.FreshPlayer, then calls controller methods and asserts on what they return or raise.
 * The player data behind PlayerDataController.Instance is shared by the controllers, so levels
 * completed there change what AdsController answers. Replies that come later, such as billing
 * results, arrive only when Host.Step runs a frame, so the tests step before asserting.
 */
using System;
using System.Collections.Generic;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Controllers;
using UnityEngine;
using Xunit;

namespace Facemania.Tests
{
	/// <summary>
	/// When the rate-me popup and the interstitials come, the scenes' order, and the store's answers.
	/// </summary>
	public class ControllerTests
	{
		[Fact]
		public void RateMeComesEveryIntervalUntilTurnedOff()
		{
			ModelTests.FreshPlayer();
			PlayerDataController data = PlayerDataController.Instance;
			RateMeController rateMe = new RateMeController();
			rateMe.SetEventsDelayShift(1);
			rateMe.SetEventsDelay(5);

			// Each answer is asked before its event is registered, so the answer at index i sees i
			// events already counted.
			List<bool> answers = new List<bool>();
			for (int i = 0; i < 10; i++)
			{
				answers.Add(rateMe.ShouldDisplayPopup());
				rateMe.RegisterEvent();
			}
			// With a shift of 1 and a delay of 5, the popup is expected only after 4 and 9
			// registered events, that is on the 5th and 10th question.
			Assert.Equal(new[] { 4, 9 }, new[] { answers.IndexOf(true), answers.LastIndexOf(true) });
			Assert.Equal(2, answers.FindAll(a => a).Count);

			// Remind later starts the count again, and the display delay holds it back.
			rateMe.SetDisplayDelay(TimeSpan.FromHours(1));
			rateMe.RemindLater();
			Assert.Equal(0, data.GetRateMeEventsCounter());
			// Four events bring the counter back to the count that answered true in the loop
			// above, so the false that follows can come only from the display delay.
			for (int i = 0; i < 4; i++)
			{
				rateMe.RegisterEvent();
			}
			Assert.False(rateMe.ShouldDisplayPopup());
			// A negative delay puts the allowed time in the past, so the same counter now gives
			// true.
			rateMe.SetDisplayDelay(TimeSpan.FromHours(-1));
			Assert.True(rateMe.ShouldDisplayPopup());

			rateMe.DisableRateMePopup();
			Assert.False(rateMe.ShouldDisplayPopup());
		}

		[Fact]
		public void InterstitialEveryThirdLevelAndBannerUntilAdsRemoved()
		{
			ModelTests.FreshPlayer();
			AdsController ads = new AdsController();
			int closed = 0;
			ads.InterstitialClosed += () => closed++;

			List<bool> shown = new List<bool>();
			// The question is asked before each level is completed, so level 1 sees no completed
			// level. Three of the seven levels answer true (levels 1, 4 and 7).
			for (int level = 1; level <= 7; level++)
			{
				shown.Add(ads.ShowInterstitial());
				PlayerDataController.Instance.CompleteLevel(level);
			}
			Assert.Equal(new[] { true, false, false, true, false, false, true }, shown);
			// The stand-in loads no ad, and the game hears the ad closed each time.
			Assert.Equal(3, closed);

			// Host.InternetReachable is set back before the assert, so a failing assert does not
			// leave it off.
			Host.InternetReachable = false;
			bool offline = ads.ShowInterstitial();
			Host.InternetReachable = true;
			Assert.False(offline);

			ads.ShowSmallBanner(false);
			Assert.True(ads.IsSmallBannerDisplayed());
			ads.DisableAds();
			Assert.False(ads.IsSmallBannerDisplayed());
			Assert.False(ads.ShowInterstitial());
			Assert.False(ads.ShowBootupAds());
		}

		[Fact]
		public void ScenesPreviousAndReadOnceLevel()
		{
			ModelTests.FreshPlayer();
			ScenesManager scenes = new ScenesManager();
			Assert.Equal(ScenesManager.MAIN_MENU_SCENE, scenes.GetCurrentScene());
			Assert.Null(scenes.LoadNextScene());

			scenes.ShowOptionsScene();
			Assert.Equal(ScenesManager.OPTIONS_SCENE, scenes.GetCurrentScene());
			// A pending load is handed out once: the second call gets null.
			Assert.NotNull(scenes.LoadNextScene());
			Assert.Null(scenes.LoadNextScene());
			scenes.ShowCreditsScene();
			scenes.ShowPreviousScene();
			Assert.Equal(ScenesManager.OPTIONS_SCENE, scenes.GetCurrentScene());
			// Previous swaps back and forth between the last two scenes rather than walking
			// further back.
			scenes.ShowPreviousScene();
			Assert.Equal(ScenesManager.CREDITS_SCENE, scenes.GetCurrentScene());

			ScenesManager first = new ScenesManager();
			// A new manager has no earlier scene, so it stays on the main menu.
			first.ShowPreviousScene();
			Assert.Equal(ScenesManager.MAIN_MENU_SCENE, first.GetCurrentScene());

			scenes.ShowGameplaySceneWithLevel(4);
			Assert.Equal(ScenesManager.GAMEPLAY_SCENE, scenes.GetCurrentScene());
			Assert.Equal(4, scenes.GetLevelID());
			// The level ID is read once: after 4 has been returned, it reads 0.
			Assert.Equal(0, scenes.GetLevelID());
		}

		[Fact]
		public void StoreAnswersUnpaidUnlessMarkedPaid()
		{
			ModelTests.FreshPlayer();
			StoreController store = new StoreController();
			List<string> finished = new List<string>();
			store.PurchaseProcessFinished += (item, success, reward, popup) => finished.Add(item + " " + success + " " + reward);
			store.Init();
			// The billing stand-in answers on the next frame.
			Host.Step();
			Host.Step();

			store.PurchaseItem(IAPs.CoinsM);
			Host.Step();
			// An unpaid purchase reports item None, no success and a reward of 0.
			Assert.Equal(new[] { "None False 0" }, finished);

			GoogleIAB.MarkPaid(GoogleStoreWrapper.coinsPackMediumID);
			store.PurchaseItem(IAPs.CoinsM);
			Host.Step();
			Assert.Equal(new[] { "None False 0", "CoinsM True 2000" }, finished);
		}
	}
}
