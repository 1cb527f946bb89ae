/*
 * Runs one game scene: it picks the level to show, builds a LevelModel for it, and turns events
 * from the GameScreenController into word edits, hint purchases and level changes. Start wires the
 * listeners and opens the first level, and Update feeds frame time into the current model and
 * pushes its distortion to the view. A level is completed from UpdateWord or the skip hint through
 * CompleteCurrentLevel. The view's Continue event then passes through an optional interstitial and
 * rate popup before StartNextLevel. When the ordered levels run out, skipped levels are replayed,
 * and unfinished progress is saved on pause, quit and destroy.
 */
using UnityEngine;
using OBTARO.Facemania.Models;
using OBTARO.Facemania.Views;
using OBTARO.Facemania.API;

namespace OBTARO.Facemania.Controllers
{
	public class GameplayController : MonoBehaviour
	{
		public GameScreenController userInterface;
		public AudioClip hintUseSound;
		
		/// <summary>
		/// Null until StartLevel runs. Update and every handler check it, so events that arrive
		/// before a level exists, or after a failed Initialize, do nothing.
		/// </summary>
		private LevelModel _currentLevel;
		private int _currentLevelID;
		/// <summary>
		/// Set the first time CheckSkippedLevelsQueue runs and never cleared in this class, so from
		/// then on StartNextLevel takes levels only from the skipped queue.
		/// </summary>
		private bool _mainLevelsQueueCompleted;
	
		/// <summary>
		/// Static so other code can read the last shown level through the properties below;
		/// StartLevel sets both values and OnDestroy zeroes them when the scene ends.
		/// </summary>
		private static int _lastLevelNumber = 0;
		private static int _lastLevelID;
		public static int LastLevelNumber
		{
			get
			{
				return _lastLevelNumber;
			}
		}
		public static int LastLevelID
		{
			get
			{
				return _lastLevelID;
			}
		}
		
		private void Start()
		{
			Initialize();
		}
		
		private void Update()
		{
			if (_currentLevel != null)
			{
				// Playtime is added on every frame in which a level exists; the model's distortion
				// is then redrawn by the view on the same frame.
				_currentLevel.AddPlaytime(Time.deltaTime);
				
				userInterface.UpdateLevelImageDistortion(_currentLevel.GetDistortionAmount());
			}
		}
		
		private void OnDestroy()
		{
			_lastLevelID = 0;
			_lastLevelNumber = 0;
			
			// The ads service outlives the scene, so a wait for an interstitial ends here.
			SimpleSingleton<APIManager>.Instance.Ads.InterstitialClosed -= HandleInterstitialClosed;
			SaveLevelState();
		}
		
		private void OnApplicationPause(bool pause)
		{
			// Only the move into pause saves; on resume nothing is reloaded, because the model is
			// still in memory.
			if (pause)
			{
				SaveLevelState();	
			}
		}
		
		private void OnApplicationQuit()
		{
			SaveLevelState();	
		}
		
		/// <summary>
		/// Stores the playtime of an unfinished level under its ID so StartLevel can get it back
		/// through GetPausedProgressForLevel. Completed levels are left out because
		/// CompleteCurrentLevel already recorded and saved them through CompleteLevel.
		/// </summary>
		private void SaveLevelState()
		{
			if (_currentLevel != null && !_currentLevel.Completed)
			{
				SimpleSingleton<PlayerDataController>.Instance.PauseLevel(_currentLevelID, _currentLevel.GetPlaytime());
				SimpleSingleton<PlayerDataController>.Instance.Save();
			}
		}
		
		#region Display levels logic
		/// <summary>
		/// If the view reference is missing, nothing is subscribed or started, and _currentLevel
		/// stays null so every handler stays idle.
		/// </summary>
		private void Initialize()
		{
			if (!CheckForErrors())
			{
				_currentLevel = null;
				
				CreateEventListeners();
				StartFirstLevel();
			}
		}
		
		/// <summary>
		/// Returns true when setup cannot go on; only the user interface reference is checked.
		/// </summary>
		private bool CheckForErrors()
		{
			bool hasError = false;
			
			if (userInterface == null)
			{
				ZedLogger.LogWarning("User interface reference is not set for Engine.");
			    hasError = true;
			}
			
			return hasError;
		}
		
		/// <summary>
		/// Picks the level in passes, each overriding the last. With levels completed, it takes the
		/// level at the index equal to that count, so 3 completed gives index 3; with none
		/// completed it takes the first level. It falls back to the first level on a negative ID,
		/// and finally any positive ID held by ScenesManager wins.
		/// </summary>
		private void StartFirstLevel()
		{
			int levelsCompleted = SimpleSingleton<PlayerDataController>.Instance.GetNumberOfLevelsCompleted();
			int firstLevelId = 1;
			
			if (levelsCompleted > 0)
			{
				firstLevelId = SimpleSingleton<GameDataController>.Instance.GetLevelIDForLevelWithIndex(levelsCompleted);				
			}
			else
			{
				firstLevelId = SimpleSingleton<GameDataController>.Instance.GetFirstLevelID();
			}
			
			if (firstLevelId < 0)
			{
				firstLevelId = SimpleSingleton<GameDataController>.Instance.GetFirstLevelID();
			}
			
			int levelIdFromScenesManager = SimpleSingleton<ScenesManager>.Instance.GetLevelID();
			if (levelIdFromScenesManager > 0)
			{
				firstLevelId = levelIdFromScenesManager;
			}
			
			StartLevel(firstLevelId);
		}
		
		/// <summary>
		/// A non-positive next ID means the ordered list is used up, so play moves to the skipped
		/// queue.
		/// </summary>
		private void StartNextLevel(int levelID)
		{
			if (_mainLevelsQueueCompleted)
			{
				CheckSkippedLevelsQueue();
				return;
			}
			
			int nextLevelID = SimpleSingleton<GameDataController>.Instance.GetNextLevelID(levelID);
			
			if (nextLevelID > 0)
			{
				StartLevel(nextLevelID);
			}
			else
			{
				CheckSkippedLevelsQueue();
			}
		}
		
		/// <summary>
		/// The model is built from any playtime saved for this ID, so a paused level resumes where
		/// it stopped.
		/// </summary>
		private void StartLevel(int levelID)
		{
			LevelData levelData = SimpleSingleton<GameDataController>.Instance.GetLevelWithID(levelID);
			string answer = levelData.GetAnswer();
			
			// Store current level ID.
			_currentLevelID = levelID;
			
			// Create level model.
			_currentLevel = new LevelModel(answer, SimpleSingleton<PlayerDataController>.Instance.GetPausedProgressForLevel(_currentLevelID));
			
			// Display level.
			userInterface.ShowLevel(levelData.position, levelData, _currentLevel.GetWord());
			
			// Store last level info
			_lastLevelID = levelData.id;
			_lastLevelNumber = levelData.position;
		}
		
		/// <summary>
		/// With skipped levels pending, the next one is started, though a non-positive ID starts
		/// nothing. With none left, level progress is reset, the achievement is unlocked and the
		/// completion screen is shown.
		/// </summary>
		private void CheckSkippedLevelsQueue()
		{
			_mainLevelsQueueCompleted = true;
			
			if (SimpleSingleton<PlayerDataController>.Instance.HasSkippedLevels())
			{
				int nextLevelID = SimpleSingleton<PlayerDataController>.Instance.GetSkippedLevel();
				if (nextLevelID > 0) 
				{
					StartLevel(nextLevelID);	
				}
			}
			else
			{
				SimpleSingleton<PlayerDataController>.Instance.ResetLevelProgress();
				SimpleSingleton<APIManager>.Instance.Score.UnlockAchievement("Facemania_Allfacesguessed");
				userInterface.ShowGameCompletionScreen();
				
				SimpleSingleton<APIManager>.Instance.Analytics.LogGameCompletion();
			}
		}
		#endregion
		
		// Event handling
		private void CreateEventListeners()
		{
			// Subscribed once from Initialize; RemoveEventListeners holds the matching
			// unsubscribes.
			userInterface.PopupQueueStarted += HandleUserInterfacePopupQueueStart;
			userInterface.PopupQueueEnded += HandleUserInterfacePopupQueueEnd;
			userInterface.KeyPress += HandleUserInterfaceKeyPress;
			userInterface.LetterPress += HandleUserInterfaceLetterPress;
			userInterface.Continue += HandleUserInterfaceContinue;
			userInterface.LevelOpened += HandleUserInterfaceLevelOpened;
			userInterface.HintButtonClick += HandleUserInterfaceHintButtonClick;
		}
		
		private void RemoveEventListeners()
		{
			userInterface.PopupQueueStarted -= HandleUserInterfacePopupQueueStart;
			userInterface.PopupQueueEnded -= HandleUserInterfacePopupQueueEnd;
			userInterface.KeyPress -= HandleUserInterfaceKeyPress;
			userInterface.LetterPress -= HandleUserInterfaceLetterPress;
			userInterface.Continue -= HandleUserInterfaceContinue;
			userInterface.LevelOpened -= HandleUserInterfaceLevelOpened;
			userInterface.HintButtonClick -= HandleUserInterfaceHintButtonClick;
		}
		
		/// <summary>
		/// While a popup queue is showing, the level model is paused, and it resumes when the queue
		/// ends.
		/// </summary>
		private void HandleUserInterfacePopupQueueStart()
		{
			if (_currentLevel != null)
			{
				_currentLevel.Pause();	
			}
		}
		
		private void HandleUserInterfacePopupQueueEnd()
		{
			if (_currentLevel != null)
			{
				_currentLevel.Resume();					
			}
		}
		
		/// <summary>
		/// The view is updated and the answer checked only if the word accepted the letter. No hint
		/// flag is passed, so UpdateWord plays no sound for typed letters even though playSound is
		/// true.
		/// </summary>
		private void HandleUserInterfaceKeyPress(int letterID)
		{
			if (_currentLevel != null)
			{
				bool letterAdded = _currentLevel.GetWord().AddLetter(letterID);
				
				if (letterAdded)
				{
					UpdateWord(letterID, false, false, true);
				}
			}
		}
		
		/// <summary>
		/// Removes the tapped letter from the word and gives its ID back to the keyboard; no answer
		/// check runs here.
		/// </summary>
		private void HandleUserInterfaceLetterPress(int letterIndex)
		{
			if (_currentLevel != null)
			{
				int letterID = _currentLevel.GetWord().RemoveLetter(letterIndex);
				
				userInterface.RestoreLetterOnKeyboardWithID(letterID);
				userInterface.UpdatePlayerWordForCurrentLevel(_currentLevel.GetWord().GetPlayerWord(), false);
			}
		}
		
		/// <summary>
		/// Subscribes before ShowInterstitial so that a close is caught even if it is raised during
		/// the call. If no ad is shown, the handler is removed at once and the flow goes straight
		/// to the rate popup check.
		/// </summary>
		private void HandleUserInterfaceContinue(LevelView level)
		{
			SimpleSingleton<APIManager>.Instance.Ads.InterstitialClosed += HandleInterstitialClosed;
			if (!SimpleSingleton<APIManager>.Instance.Ads.ShowInterstitial())
			{
				SimpleSingleton<APIManager>.Instance.Ads.InterstitialClosed -= HandleInterstitialClosed;
				CheckForRatePopup();
			}
		}

		/// <summary>
		/// Unsubscribes first so this one-shot handler does not run again for a later ad.
		/// </summary>
		private void HandleInterstitialClosed()
		{
			SimpleSingleton<APIManager>.Instance.Ads.InterstitialClosed -= HandleInterstitialClosed;
			
			CheckForRatePopup();
		}

		/// <summary>
		/// Either shows the rate popup and leaves StartNextLevel to the popup's Closed event, or
		/// starts the next level right away.
		/// </summary>
		private void CheckForRatePopup()
		{
			if (SimpleSingleton<RateMeController>.Instance.ShouldDisplayPopup())
			{
				RateMePopupView popupView = SimpleSingleton<RateMeController>.Instance.DisplayPopup();
				if (popupView != null)
				{
					popupView.Closed += OnRatePopupClosed;
				}
			}
			else
			{
				StartNextLevel(_currentLevelID);
			}
		}
		
		private void OnRatePopupClosed(View view)
		{
			view.Closed -= OnRatePopupClosed;
			StartNextLevel(_currentLevelID);
		}
		
		/// <summary>
		/// The model's Start runs when the view reports that the level has opened, not when
		/// StartLevel builds the model.
		/// </summary>
		private void HandleUserInterfaceLevelOpened(View view)
		{
			if (_currentLevel != null)
			{				
				_currentLevel.Start();			
			}
		}
		
		/// <summary>
		/// Price and repeat count come from game data for each hint type. Use is logged and
		/// registered before the switch, once the balance covers the price. RevealLetter and
		/// RemoveLetter charge only if at least one letter changed, while ClearImage and SkipLevel
		/// always charge.
		/// </summary>
		private void HandleUserInterfaceHintButtonClick(HintType hintButton)
		{
			if (_currentLevel == null)
			{
				return;
			}
			
			int coinsRequared = SimpleSingleton<GameDataController>.Instance.GetPriceForHint(hintButton);
			int counter = SimpleSingleton<GameDataController>.Instance.GetCounterForHint(hintButton);
			
			if (SimpleSingleton<PlayerDataController>.Instance.CanUseCoins(coinsRequared))
			{
				// Track Analytics
				SimpleSingleton<APIManager>.Instance.Analytics.LogHintUse(hintButton.ToString(), LastLevelNumber, LastLevelID);
				_currentLevel.RegisterHintUse();
				
				switch (hintButton)
				{
				// One use clears the image completely, so the button is hidden straight away.
				case HintType.ClearImage:
				{
					_currentLevel.ClearDistortion();
					userInterface.HideHintButton(hintButton);
					
					SimpleSingleton<PlayerDataController>.Instance.UseCoins(coinsRequared);
					
					if (hintUseSound != null)
					{
						SimpleSingleton<Tortavel.Audio.AudioManager>.Instance.PlaySoundInQueue(hintUseSound);
					}
					break;
				}
				
				// Each of the counter passes does three things. A letter ID returned by
				// PreparePlaceForRevealLetter is taken out of the word and back to the keyboard. A
				// letter in that spot is then evicted, and the letter is revealed. Only the first
				// pass asks for sound, and the price is taken once, so with counter 2 the player
				// still pays once.
				case HintType.RevealLetter:
				{
					int letterID;
					bool hintUsed = false;
					for (int i = 0; i < counter; i++)
					{
						letterID = _currentLevel.GetWord().PreparePlaceForRevealLetter();
						if (letterID != -1)
						{
							_currentLevel.GetWord().RemoveLetterWithID(letterID);
							userInterface.UpdatePlayerWordForCurrentLevel(_currentLevel.GetWord().GetPlayerWord(), false);
							userInterface.RestoreLetterOnKeyboardWithID(letterID);
						}
						
						int letterOutOfPlaceID = _currentLevel.GetWord().ClearPlaceForLetter(letterID);
						if (letterOutOfPlaceID != -1)
						{
							_currentLevel.GetWord().RemoveLetterWithID(letterOutOfPlaceID);
							userInterface.UpdatePlayerWordForCurrentLevel(_currentLevel.GetWord().GetPlayerWord(), false);
							userInterface.RestoreLetterOnKeyboardWithID(letterOutOfPlaceID);
						}
						
						letterID = _currentLevel.GetWord().RevealLetter(letterID);
						if (letterID != -1)
						{
							UpdateWord(letterID, false, true, i == 0);
							hintUsed = true;
						}
					}
					
					if (hintUsed)
					{
						SimpleSingleton<PlayerDataController>.Instance.UseCoins(coinsRequared);
					}
					break;
				}
				// Removes up to counter wrong keyboard letters and charges once if any went. The
				// button is hidden when none remain, whether or not this use removed one.
				case HintType.RemoveLetter:
				{
					bool hintUsed = false;
					for (int i = 0; i < counter; i++)
					{
						int letterID = _currentLevel.GetWord().RemoveIncorrectLetter();
						if (letterID != -1)
						{
							UpdateWord(letterID, true, false, i == 0);
							hintUsed = true;
						}
					}
					
					if (hintUsed)
					{
						SimpleSingleton<PlayerDataController>.Instance.UseCoins(coinsRequared);
					}
					
					if (!_currentLevel.GetWord().AreThereIncorrectLettersLeft())
					{
						userInterface.HideHintButton(hintButton);
					}
					break;
				}
				
				// The ID is queued as skipped before completion, so CheckSkippedLevelsQueue brings
				// the level back once the ordered levels are done.
				case HintType.SkipLevel:
				{
					SimpleSingleton<PlayerDataController>.Instance.UseCoins(coinsRequared);
					_currentLevel.Skip();
					SimpleSingleton<PlayerDataController>.Instance.SkipLevel(_currentLevelID);
					
					CompleteCurrentLevel();
					break;
				}
				}
			}
			else 
			{
				userInterface.ShowNotEnoughCoinsPopup();
			}
		}
		
		/// <summary>
		/// The flags say which path placed letterID: the remove hint, the reveal hint, or neither
		/// for a typed key. Sound needs both a hint flag and playSound. After the view refreshes, a
		/// Correct word completes the level, and an Incorrect one shows a message and counts a
		/// mistake. An Incomplete word just waits.
		/// </summary>
		private void UpdateWord(int letterID, bool removeIncorrectLetter, bool revealLetter, bool playSound)
		{
			if (_currentLevel != null)
			{
				if (removeIncorrectLetter || revealLetter) 
				{
					if (hintUseSound != null && playSound)
					{
						SimpleSingleton<Tortavel.Audio.AudioManager>.Instance.PlaySoundInQueue(hintUseSound);
					}
				}
			
				userInterface.UseLetteOnKeyboardWithID(letterID, revealLetter, removeIncorrectLetter);
				userInterface.UpdatePlayerWordForCurrentLevel(_currentLevel.GetWord().GetPlayerWord(), revealLetter);
				
				switch (_currentLevel.GetWord().IsTheAnswerCorrect())
				{
				case WordModelCheckResult.Correct:
				{
					CompleteCurrentLevel();
					break;
				}
				case WordModelCheckResult.Incorrect:
				{
					userInterface.DisplayIncorrectWordMessage();
					_currentLevel.RegisterMistake();
					break;
				}
				case WordModelCheckResult.Incomplete:
				default:
					break;
				}
			}
		}
	
		/// <summary>
		/// Analytics logs the balance from before the reward. Both coin amounts are read before the
		/// model's Complete is called, and their sum is credited; CompleteLevel then records the
		/// level and saves.
		/// </summary>
		private void CompleteCurrentLevel()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogLevelCompletion(LastLevelNumber, LastLevelID, _currentLevel.NumberOfHintsUsed, _currentLevel.NumberOfMistakes, SimpleSingleton<PlayerDataController>.Instance.GetNumberOfCoins() );
			
			int coinsAmount = _currentLevel.GetNumberOfCoins();
			int bonusCoins = _currentLevel.GetNumberOfBonusCoins();
			_currentLevel.Complete();
			
			// Update UI
			userInterface.CompleteCurrentLevel(_currentLevel.GetPlaytime(), coinsAmount, bonusCoins);
			
			// Add coins after completing level, since that will display animation based on current hints counter state.
			SimpleSingleton<PlayerDataController>.Instance.AddCoins(coinsAmount + bonusCoins);
			
			// Save state
			SimpleSingleton<PlayerDataController>.Instance.CompleteLevel(_currentLevelID);
		}
	}
}
