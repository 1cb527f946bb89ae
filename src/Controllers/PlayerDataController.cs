/*
 * Wraps one PlayerModel, which the constructor loads from the save file named by GlobalSettings,
 * and exposes it to the rest of the game. If nothing deserializes, a fresh model is created. Most
 * methods forward to the model; some also save, and others leave the change in memory until a
 * later Save. Coin changes raised by the wallet trigger a save and are raised again through
 * UpdateCoins. Loading also applies the stored language and the ad-removal flag to the
 * localization and ads services.
 */
using System;
using System.IO;
using UnityEngine;
using Tortavel.Localisation;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Models;

namespace OBTARO.Facemania.Controllers
{
	public class PlayerDataController : SimpleSingleton<PlayerDataController> 
	{
		/// <summary>
		/// Never null after construction, since Load replaces a failed read with a new model.
		/// </summary>
		private PlayerModel _playerModel;
		
		/// <summary>
		/// Load must come first, because CreateEventListeners reads _playerModel.Wallet and
		/// _playerModel is null until Load sets it.
		/// </summary>
		public PlayerDataController()
		{
			Load();
			CreateEventListeners();
		}
		
		public event PlayerModelUpdateCoinsEventHandler UpdateCoins;
		
		public void Save()
		{
			string filePath = Path.Combine(Application.persistentDataPath, SimpleSingleton<GlobalSettings>.Instance.GetPlayerSaveDataFilename());
			
			ZedLogger.Log("Saving player data to: " + filePath);
			
			// The timestamp is refreshed on every save, just before serialization.
			_playerModel.UpdateTimestamp();
			
			Serialization.UnitySerializer.SerializeToFile(_playerModel, SimpleSingleton<GlobalSettings>.Instance.GetPlayerSaveDataFilename());
		}
		
		/// <summary>
		/// A null result, logged as no saved data, yields a new model whose language comes from the
		/// current localization. The model is then migrated to the running build. A non-empty
		/// stored language and the ad-removal flag are pushed to their services.
		/// </summary>
		public void Load()
		{
			string filePath = Path.Combine(Application.persistentDataPath, SimpleSingleton<GlobalSettings>.Instance.GetPlayerSaveDataFilename());
			
			_playerModel = Serialization.UnitySerializer.DeserializeFromFile<PlayerModel>(SimpleSingleton<GlobalSettings>.Instance.GetPlayerSaveDataFilename());

			if (_playerModel == null)
			{
				_playerModel = new PlayerModel();
				_playerModel.ChangeLanguage(Language.CurrentLanguage() + string.Empty);
				
				ZedLogger.Log("No saved player data, creating new one at: " + filePath + ", with unique ID: " + _playerModel.GetUniqueID());
			}
			else
			{
				ZedLogger.Log("Loading player data from: " + filePath + ", with unique ID: " + _playerModel.GetUniqueID());	
			}
			
			_playerModel.MigrateVersion(SimpleSingleton<GlobalSettings>.Instance.GetBuildNumber(), SimpleSingleton<GlobalSettings>.Instance.GetVersionString());
			
			if (_playerModel.Language != null && _playerModel.Language.Length > 0)
			{
				SimpleSingleton<LocalizationManager>.Instance.ChangeLanguage(_playerModel.Language);
			}
			
			if (_playerModel.AreAdsRemoved)
			{
				SimpleSingleton<APIManager>.Instance.Ads.DisableAds();
			}
		}
		
		public void Reset()
		{
			ZedLogger.Log("Reseting game data");
			
			_playerModel.Reset();
			
			Save();
		}
		
		public int GetNumberOfCoins()
		{
			return _playerModel.Wallet.GetNumberOfCoins();
		}
		
		/// <summary>
		/// True when the balance covers amount, so an amount of 0 always passes.
		/// </summary>
		public bool CanUseCoins(int amount)
		{
			if (GetNumberOfCoins() >= amount)
			{
				return true;	
			}
						
			return false;
		}
		
		public bool UseCoins( int amount )
		{
			return _playerModel.Wallet.UseCoins(amount);
		}
		
		public void AddCoins( int amount )
		{
			_playerModel.Wallet.AddCoins(amount);
		}
		
		public void RewardForFacebookLogin(int rewardCoinsAmount)
		{
			_playerModel.RewardForFacebookLogin(rewardCoinsAmount);
		}
		
		public bool RewardedForFacebookLogin
		{
			get
			{
				return _playerModel.RewardedForFacebookLogin;
			}
		}

		public void SetInitialBalance( int amount )
		{
			_playerModel.Wallet.SetInitialBalance(amount);
		}
		
		/// <summary>
		/// Records the level, unlocks achievements for the new completed count, counts a rate-me
		/// event and then saves, so the saved file includes that count.
		/// </summary>
		public void CompleteLevel(int levelID)
		{
			_playerModel.CompleteLevel(levelID);
			
			SimpleSingleton<APIManager>.Instance.Score.UnlockLevelRelatedAchievements(GetNumberOfLevelsCompleted());
			
			SimpleSingleton<RateMeController>.Instance.RegisterEvent();
			
			Save();
		}
		
		/// <summary>
		/// Kept in memory only; GameplayController calls Save right after it.
		/// </summary>
		public void PauseLevel(int levelID, float playtime)
		{
			_playerModel.PauseLevel(levelID, playtime);
		}
		
		public float GetPausedProgressForLevel(int levelID)
		{
			return _playerModel.GetPausedProgressForLevel(levelID);
		}
		
		public bool IsLevelCompleted(int levelID)
		{
			return _playerModel.IsLevelCompleted(levelID);
		}
		
		public int GetNumberOfLevelsCompleted()
		{
			return _playerModel.GetNumberOfLevelsCompleted();
		}
		
		public void ResetLevelProgress()
		{
			_playerModel.ResetLevelProgress();
			
			Save();
		}
		
		public int GetAdsLevelCounter()
		{
			return _playerModel.AdsLevelCounter;
		}
		
		/// <summary>
		/// Queues the level as skipped; unlike CompleteLevel above, this does not save, unlock
		/// achievements or count a rate-me event.
		/// </summary>
		public void SkipLevel(int levelID) {
			_playerModel.SkipLevel(levelID);
		}
		
		public bool HasSkippedLevels() {
			return _playerModel.HasSkippedLevels();
		}
		
		public int GetSkippedLevel() {
			return _playerModel.GetSkippedLevelID();
		}
		
		#region Events handling
		private void CreateEventListeners()
		{
			_playerModel.Wallet.UpdateCoins += HandlePlayerModelUpdateCoins;
		}
		
		private void RemoveEventListeners()
		{
			_playerModel.Wallet.UpdateCoins -= HandlePlayerModelUpdateCoins;	
		}
		#endregion
		
		public string GetUniqueID()
		{
			return _playerModel.GetUniqueID();
		}
		
		public void RemoveAds()
		{
			ZedLogger.Log("Remove Ads");
			_playerModel.RemoveAds();
			SimpleSingleton<APIManager>.Instance.Ads.DisableAds();
			Save();
		}
		
		public bool AreAdsRemoved()
		{
			return _playerModel.AreAdsRemoved;
		}
		
		public void ChangeLanguage(string language)
		{
			_playerModel.ChangeLanguage(language);
			SimpleSingleton<LocalizationManager>.Instance.ChangeLanguage(language);
			Save();
			SimpleSingleton<LocalizationManager>.Instance.LocalizeNGUI();
		}
		
		public string GetLanguage()
		{
			return _playerModel.Language;
		}
		
		public bool WasTutorialDisplayed()
		{
			return _playerModel.TutorialDisplayed;	
		}
		
		public void MarkTutorialAsDisplayed()
		{
			_playerModel.DisplayTutorial();
		}

		#region Rate Me
		/// <summary>
		/// These rate-me setters do not save; RateMeController and CompleteLevel save after calling
		/// them.
		/// </summary>
		public void RegisterRateMeEvent()
		{
			_playerModel.RegisterRateMeEvent();
		}
		
		public void ResetRateMeEventsCounter()
		{
			_playerModel.ResetRateMeEventsCounter();
		}
		
		public void RegisterRateMeDate()
		{
			_playerModel.RegisterRateMeDate();
		}
		
		public void DontDisplayRateMePopup()
		{
			_playerModel.DontDisplayRateMePopup();		
		}
		
		public int GetRateMeEventsCounter()
		{
			return _playerModel.RateMeEventsCounter;
		}
		
		public DateTime GetRateMeDisplayDate()
		{
			return _playerModel.RateMeDisplayDate;
		}
		
		public bool DisplayRateMePopup
		{
			get
			{
				return _playerModel.DisplayRateMePopup;
			}
		}

		public bool RewardedForRating
		{
			get
			{
				return _playerModel.RewardedForRating;
			}
		}

		public void RewardForRating()
		{
			_playerModel.RewardForRating();
		}
		#endregion



		#region Event handlers
		/// <summary>
		/// Every wallet change is written to disk before listeners hear about the new balance.
		/// </summary>
		private void HandlePlayerModelUpdateCoins(int newCoinsAmount)
		{
			Save();
			
			if (UpdateCoins != null)
			{
				UpdateCoins(newCoinsAmount);	
			}
		}
		#endregion
	}
}
