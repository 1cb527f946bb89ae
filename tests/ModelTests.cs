/*
 * Checks the game's model classes directly, without the running game: a level's clock, coins,
 * bonus and distortion; the wallet's balance and its change events; the player's completed,
 * skipped and paused levels; and the player data controller's save and load round trip.
 * FreshPlayer is also called by the view tests. It points Host.PersistentDataPath at a new empty
 * folder before calling Load, so each caller starts from a player with no saved data. The save
 * test calls it twice, the second time to show that a fresh folder yields a new unique ID and no
 * coins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBTARO.Facemania;
using OBTARO.Facemania.Controllers;
using OBTARO.Facemania.Models;
using UnityEngine;
using Xunit;

namespace Facemania.Tests
{
	/// <summary>
	/// Coins, time and distortion of a level; the wallet; the player's progress and its save.
	/// </summary>
	public class ModelTests
	{
		/// <summary>
		/// Points the saves at a new empty folder and gives the player controller a new player.
		/// </summary>
		internal static string FreshPlayer()
		{
			// A GUID in "N" form (32 hex digits, no hyphens) gives each call its own folder, so
			// one test does not read saves written by another.
			string folder = Path.Combine(Path.GetTempPath(), "fm-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// Must come before Load: Load reads from this path, and an empty folder holds no save
			// to restore.
			Host.PersistentDataPath = folder;
			PlayerDataController.Instance.Load();
			return folder;
		}

		[Fact]
		public void LevelCoinsTimeBonusAndSkip()
		{
			int bonus = GameplaySettings.Instance.GetBonusCoinsForNoMistakes();
			LevelModel level = new LevelModel("Al Bo", 0);
			// A new level with no stored playtime starts fully distorted.
			Assert.Equal(1f, level.GetDistortionAmount());

			// The clock is not running before Start, so these five seconds are dropped.
			level.AddPlaytime(5);
			Assert.Equal(0f, level.GetPlaytime());
			level.Start();
			level.AddPlaytime(7.5f);
			Assert.Equal(7.5f, level.GetPlaytime());
			// 7.5 s giving 0.75 here and 15 s giving 0.5 below lie on one straight line that
			// reaches zero at 30 s.
			Assert.Equal(0.75f, level.GetDistortionAmount());
			Assert.Equal(15, level.GetNumberOfCoins());
			// While paused, added time is ignored; Resume lets it count again.
			level.Pause();
			level.AddPlaytime(5);
			Assert.Equal(7.5f, level.GetPlaytime());
			level.Resume();

			// A hint leaves the no-mistake bonus in place; a single mistake removes it.
			level.RegisterHintUse();
			Assert.Equal(bonus, level.GetNumberOfBonusCoins());
			level.RegisterMistake();
			Assert.Equal(0, level.GetNumberOfBonusCoins());
			// Far past the level's time, the coins stop at the configured minimum and the
			// distortion stops at zero instead of going below.
			level.AddPlaytime(100);
			Assert.Equal(GameplaySettings.Instance.GetMinimalCoinsPerLevel(), level.GetNumberOfCoins());
			Assert.Equal(0f, level.GetDistortionAmount());

			// A level left at half its time comes back half cleared and pays half.
			LevelModel restored = new LevelModel("Al Bo", 15);
			// The second constructor argument is stored playtime: 15 s restores half distortion
			// and 10 coins, and the bonus stays because no mistake is recorded.
			Assert.Equal(0.5f, restored.GetDistortionAmount());
			Assert.Equal(10, restored.GetNumberOfCoins());
			Assert.Equal(bonus, restored.GetNumberOfBonusCoins());
			// Skipping pays a single coin and drops the bonus.
			restored.Skip();
			Assert.Equal(1, restored.GetNumberOfCoins());
			Assert.Equal(0, restored.GetNumberOfBonusCoins());
		}

		[Fact]
		public void LevelDistortionClearsInOneSecond()
		{
			LevelModel level = new LevelModel("Al Bo", 15);
			level.Start();
			// Completing stops the clock, so playtime stays at 15 while the distortion still eases
			// out: 0.5 after the first half second, 0.0625 after one second, and zero from one and
			// a half seconds on.
			level.Complete();
			level.AddPlaytime(0.5f);
			Assert.Equal(15f, level.GetPlaytime());
			Assert.Equal(0.5f, level.GetDistortionAmount());
			level.AddPlaytime(0.5f);
			Assert.Equal(0.0625f, level.GetDistortionAmount(), 5);
			level.AddPlaytime(0.5f);
			Assert.Equal(0f, level.GetDistortionAmount(), 5);
			level.AddPlaytime(0.5f);
			Assert.Equal(0f, level.GetDistortionAmount(), 5);

			// The image-clearing hint eases it down while the clock still runs.
			LevelModel hinted = new LevelModel("Al Bo", 0);
			hinted.Start();
			// Clearing by hint eases the distortion to zero within two seconds without stopping
			// the clock.
			hinted.ClearDistortion();
			hinted.AddPlaytime(1);
			hinted.AddPlaytime(1);
			Assert.Equal(2f, hinted.GetPlaytime());
			Assert.Equal(0f, hinted.GetDistortionAmount(), 5);
		}

		[Fact]
		public void WalletBalanceAndSpending()
		{
			PlayerWalletModel wallet = new PlayerWalletModel();
			List<int> raised = new List<int>();
			// Every raised balance is recorded, so the list also shows which calls raise the
			// event.
			wallet.UpdateCoins += raised.Add;

			wallet.SetInitialBalance(100);
			wallet.AddCoins(50);
			Assert.True(wallet.UseCoins(20));
			Assert.Equal(130, wallet.GetNumberOfCoins());
			// Spending more than the balance fails, leaves the balance as it was and raises no
			// event, as the recorded list shows.
			Assert.False(wallet.UseCoins(131));
			Assert.Equal(130, wallet.GetNumberOfCoins());
			// A new initial balance shifts the current one by the difference: 130 - 100 + 10 = 40.
			wallet.SetInitialBalance(10);
			Assert.Equal(40, wallet.GetNumberOfCoins());
			Assert.True(wallet.UseCoins(40));
			Assert.Equal(0, wallet.GetNumberOfCoins());
			Assert.Equal(new[] { 100, 150, 130, 40, 0 }, raised);

			// Reset returns to the last initial balance, 10, and raises the event for it.
			wallet.Reset();
			Assert.Equal(10, wallet.GetNumberOfCoins());
			Assert.Equal(10, raised[raised.Count - 1]);
		}

		[Fact]
		public void PlayerProgressAndSkippedQueue()
		{
			PlayerModel player = new PlayerModel();
			player.Wallet.SetInitialBalance(100);

			// The second skip of level 3 is not queued again; IDs come out in skip order, then -1
			// once none are left.
			player.SkipLevel(3);
			player.SkipLevel(7);
			player.SkipLevel(3);
			Assert.True(player.HasSkippedLevels());
			Assert.Equal(3, player.GetSkippedLevelID());
			Assert.Equal(7, player.GetSkippedLevelID());
			Assert.Equal(-1, player.GetSkippedLevelID());
			Assert.False(player.HasSkippedLevels());

			// Only the most recently paused level keeps its progress: pausing level 5 makes level
			// 2 report 0.
			player.PauseLevel(2, 4.5f);
			player.PauseLevel(5, 9f);
			Assert.Equal(0f, player.GetPausedProgressForLevel(2));
			Assert.Equal(9f, player.GetPausedProgressForLevel(5));
			// A repeated completion counts once among completed levels but each call counts for
			// ads (3); completing level 5 also clears its paused progress.
			player.CompleteLevel(5);
			player.CompleteLevel(5);
			player.CompleteLevel(6);
			Assert.Equal(0f, player.GetPausedProgressForLevel(5));
			Assert.Equal(2, player.GetNumberOfLevelsCompleted());
			Assert.Equal(3, player.AdsLevelCounter);
			// Resetting progress zeroes the count but keeps level 5 marked as completed.
			player.ResetLevelProgress();
			Assert.Equal(0, player.GetNumberOfLevelsCompleted());
			Assert.True(player.IsLevelCompleted(5));

			// Only the first login reward is paid: 100 + 100 = 200.
			player.RewardForFacebookLogin(100);
			player.RewardForFacebookLogin(70);
			Assert.Equal(200, player.Wallet.GetNumberOfCoins());

			player.CompleteLevel(8);
			player.SkipLevel(9);
			// Reset clears completions and skips but keeps the flag saying the login reward was
			// given.
			player.Reset();
			Assert.False(player.IsLevelCompleted(8));
			Assert.Equal(0, player.GetNumberOfLevelsCompleted());
			Assert.False(player.HasSkippedLevels());
			Assert.True(player.RewardedForFacebookLogin);
		}

		[Fact]
		public void PlayerDataSavedAndLoaded()
		{
			// From an empty folder, the coins reach 100 + 25 - 5 + 100 login reward = 220, which
			// the reload must reproduce.
			FreshPlayer();
			PlayerDataController data = PlayerDataController.Instance;
			string id = data.GetUniqueID();
			data.SetInitialBalance(100);
			data.AddCoins(25);
			data.UseCoins(5);
			data.SkipLevel(2);
			data.PauseLevel(3, 12.5f);
			data.MarkTutorialAsDisplayed();
			data.RewardForFacebookLogin(100);
			data.RegisterRateMeEvent();
			data.DontDisplayRateMePopup();
			data.Save();

			// Load after Save must bring back the same ID and every value set above.
			data.Load();
			Assert.Equal(id, data.GetUniqueID());
			Assert.Equal(220, data.GetNumberOfCoins());
			Assert.Equal(2, data.GetSkippedLevel());
			Assert.False(data.IsLevelCompleted(2));
			Assert.Equal(12.5f, data.GetPausedProgressForLevel(3));
			Assert.True(data.WasTutorialDisplayed());
			Assert.True(data.RewardedForFacebookLogin);
			Assert.Equal(1, data.GetRateMeEventsCounter());
			Assert.False(data.DisplayRateMePopup);

			// A second fresh folder has no save, so a new ID and an empty wallet replace the
			// loaded player.
			FreshPlayer();
			Assert.NotEqual(id, data.GetUniqueID());
			Assert.Equal(0, data.GetNumberOfCoins());
			Assert.False(data.WasTutorialDisplayed());
		}
	}
}
