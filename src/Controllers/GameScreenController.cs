/*
 * Drives the on-screen part of a level: it builds a level view and a letter keyboard from the data
 * it is given, orders their opening and closing, and passes player input out as events. A new
 * level is created while the old one stays up. When the new one loads, the old one closes; when
 * the level opens, the keyboard opens and hint buttons unlock. Hint clicks go through a
 * confirmation popup before HintButtonClick is raised, and popup listeners are removed when the
 * popup manager reports a close. ShowGameCompletionScreen closes the current level, and the
 * completion view is built once that close is reported.
 */
#region

using System.Collections.Generic;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Models;
using OBTARO.Facemania.Views;
using UnityEngine;

#endregion

namespace OBTARO.Facemania.Controllers
{
  public class GameScreenController : ScreenController
  {
    #region Inspector

    public Camera nguiCamera;
    public UIRoot nguiRoot;

    public LevelView levelViewPrefab;
    public Transform levelsContainer;

    public KeyboardView keyboardViewPrefab;
    public Transform keyboardContainer;

    public LevelNumberView levelNumberView;

    public Transform gameCompletionContainer;
    public GameCompletionView gameCompletionViewPrefab;

    public PopupManagerController popupsManager;
    public CoinsShopController coinsShopController;

    #endregion

    #region Private fields  

    private LevelView _currentLevel;
    private LevelView _previousLevel;
    private KeyboardView _keyboard;
    private PopupBackgroundView _popupBackground;

    /// <summary>
    /// Hint awaiting confirmation; set when its popup is shown and reset to None only when it is
    /// denied.
    /// </summary>
    private HintType _hintButton = HintType.None;

    /// <summary>
    /// Last distortion value seen, so the clear-image button is hidden when the value changes to 0,
    /// not on every repeat of 0.
    /// </summary>
    private float _lastDistorionValue;

    /// <summary>
    /// Starts true: hint clicks are ignored until the keyboard reports Opened, and completing a
    /// level locks them again.
    /// </summary>
    private bool _buttonsLocked = true;

    /// <summary>
    /// Set by ShowGameCompletionScreen and read each time a level closes.
    /// </summary>
    private bool _showGameCompletionView;

    #endregion

    #region Base methods

    protected override void Initialize()
    {
      base.Initialize();

      SimpleSingleton<APIManager>.Instance.Ads.HideSmallBanner();
    }

    protected override bool CheckSettings()
    {
      // Each warning text is a dictionary key, so every message must differ or Add throws; the
      // base class CheckForNull gives the result.
      Dictionary<string, Object> references = new Dictionary<string, Object>();
      references.Add("Level view prefab is not set for UI.", levelViewPrefab);
      references.Add("Levels container is not set for UI.", levelsContainer);

      references.Add("Keyboard view prefab is not set for UI.", keyboardViewPrefab);
      references.Add("Keybaord container is not set for UI.", keyboardContainer);

      references.Add("Level number view is not set for UI.", levelNumberView);

      references.Add("Game completion view container is not set for UI.", gameCompletionContainer);
      references.Add("Game completion view prefab is not set for UI.", gameCompletionViewPrefab);

      references.Add("Popups manager is not set for UI.", popupsManager);

      references.Add("Coins shop controller is not set for UI.", coinsShopController);

      return CheckForNull(references);
    }

    #region Actions

    /// <summary>
    /// The level is created before the keyboard, and the keyboard is opened only once that level
    /// reports Opened.
    /// </summary>
    public void ShowLevel(int levelNumber, LevelData levelData, WordModel wordModel)
    {
      levelNumberView.SetLevelNumber(levelNumber,levelData.id);
      CreateLevel(levelData);
      CreateKeyboard(wordModel);
    }

    /// <summary>
    /// The old level is moved to _previousLevel instead of being closed at once; HandleLevelLoaded
    /// closes it after the new level has loaded, so both exist for a while.
    /// </summary>
    private LevelView CreateLevel(LevelData levelData)
    {
      if (_currentLevel != null)
      {
        _previousLevel = _currentLevel;
        _currentLevel = null;
      }

      LevelView level = Instantiate(levelViewPrefab) as LevelView;

      string title = levelData.GetTitle();
      string titleinfo = levelData.GetTitleInfo();
      string question = levelData.GetQuestion();
      string answer = levelData.GetAnswer();

      if (level != null)
      {
        _currentLevel = level;

        // The answer is split on single spaces, so an answer of two words becomes two entries.
        level.SetData(title, question, titleinfo, answer.Split(' '), levelData.image, levelData.GetFunFact(), levelData.GetWikipediaLink(), levelData.position);
       

        level.transform.parent = levelsContainer;
        level.transform.localScale = Vector3.one;
        level.Reset();

        // The Loaded, Opened, Closed and Continue handlers each unsubscribe themselves when they
        // run.
        level.Loaded += HandleLevelLoaded;
        level.Closed += HandleLevelClosed;
        level.Opened += HandleLevelOpened;

        level.Continue += HandleLevelContinue;

        level.LetterPress += HandleLevelLetterPress;
        level.HintButtonClick += HandleLevelHintButtonClick;
      }

      return level;
    }

    private KeyboardView CreateKeyboard(WordModel wordModel)
    {
      // The old keyboard is closed and HandleKeyboardClosed destroys it, while the field takes the
      // new keyboard at once.
      if (_keyboard != null)
      {
        _keyboard.Close();
        _keyboard = null;
      }

      _keyboard = Instantiate(keyboardViewPrefab) as KeyboardView;

      if (_keyboard != null)
      {
        _keyboard.transform.parent = keyboardContainer;
        _keyboard.transform.localScale = Vector3.one;

        // One button per letter, keyed by the letter's Id, which the restore and use methods below
        // look up.
        foreach (var element in wordModel.GetLetters())
        {
          _keyboard.CreateButtonForLetter(element.Id, element.Letter);
        }

        _keyboard.Reset();
      
        _keyboard.Opened   += HandleKeyboardOpened;
        _keyboard.Closed   += HandleKeyboardClosed;
        _keyboard.KeyPress += HandleKeyboardKeyPress;
      }

      return null;
    }

    public void UpdatePlayerWordForCurrentLevel(string word, bool revealLetterHintUsed)
    {
      if (_currentLevel)
      {
        _currentLevel.SetPlayerWord(word, revealLetterHintUsed);
      }
    }

    public void CompleteCurrentLevel(float playtime, int coins, int bonusCoins)
    {
      // Hint clicks are locked before the level finishes, so a click during the finish display
      // shows no confirmation.
      _buttonsLocked = true;

      if (_currentLevel)
      {
        _currentLevel.Finish(playtime, coins, bonusCoins);
      }

      HideKeyboard();
    }

    public void DisplayIncorrectWordMessage()
    {
      if (_currentLevel)
      {
        _currentLevel.DisplayIncorrectWordMessage();
      }
    }

    public void UpdateLevelImageDistortion(float percents)
    {
      if (_currentLevel)
      {
        _currentLevel.UpdateLevelImageDistortion(percents);
      }

      // Example: values 40 then 0 hide the clear-image button once, while a second 0 equals
      // _lastDistorionValue and does nothing; the level view still gets every value.
      if (percents != _lastDistorionValue)
      {
        if (percents == 0)
        {
          HideHintButton(HintType.ClearImage);
        }

        _lastDistorionValue = percents;
      }
    }

    public void HideHintButton(HintType hintButton)
    {
      if (_currentLevel)
      {
        _currentLevel.HideHintButton(hintButton);
      }
    }

    public void RestoreLetterOnKeyboardWithID(int letterID)
    {
      if (_keyboard != null)
      {
        _keyboard.RestoreButtonWihtLetterID(letterID);
      }
    }

    public void UseLetteOnKeyboardWithID(int letterID, bool revealLetterHintUsed, bool removeLetterHintUsed)
    {
      if (_keyboard != null)
      {
        _keyboard.UseButtonWithLetterID(letterID, revealLetterHintUsed, removeLetterHintUsed);
      }
    }

    public void HideKeyboard()
    {
      if (_keyboard != null)
      {
        _keyboard.Close();
      }
    }

    private void ShowBuyCoinsPopup()
    {
      coinsShopController.ShowBuyCoinsPopup();
    }

    public void ShowNotEnoughCoinsPopup()
    {
      NotEnoughCoinsPopupView popup = popupsManager.ShowNotEnoughCoinsPopup();
      AddCustomEventListenerForPopup(popup);
    }

    private void ShowConfirmationPopupForHint(HintType hintButton)
    {
      // The hint is stored for HandleHintUseConfirmed. SocialHelp opens the ask-friend popup
      // directly, so popup stays null and no confirm or deny listeners are added; a type not
      // listed shows nothing.
      _hintButton = hintButton;

      ConfirmationPopupView popup = null;

      switch (hintButton)
      {
        case (HintType.RemoveLetter):
          popup = popupsManager.ShowConfirmLetterRemovePopup();
          break;
        case (HintType.RevealLetter):
          popup = popupsManager.ShowConfirmLetterRevealPopup();
          break;
        case (HintType.ClearImage):
          popup = popupsManager.ShowConfirmImageClearPopup();
          break;
        case (HintType.SkipLevel):
          popup = popupsManager.ShowConfirmLevelSkipPopup();
          break;
        case (HintType.SocialHelp):
          popupsManager.ShowAskFriendPopup(_currentLevel.Image);
          break;
      }

      if (popup != null)
      {
        AddCustomEventListenerForPopup(popup);
      }
    }

    private void AddCustomEventListenerForPopup(PopupView popupView)
    {
      // The first test needs an exact type, while the second also accepts subclasses of
      // ConfirmHintUsePopupView; the removal method repeats both tests so handlers come off as
      // they went on.
      if (popupView.GetType() == typeof(NotEnoughCoinsPopupView))
      {
        (popupView as NotEnoughCoinsPopupView).Confirmed += HandleGetMoreCoinsConfirmed;
      }
      else if (popupView is ConfirmHintUsePopupView)
      {
        (popupView as ConfirmHintUsePopupView).Confirmed += HandleHintUseConfirmed;
        (popupView as ConfirmHintUsePopupView).Denied += HandleHintUseDenied;
      }
    }

    private void RemoveCustomEventListenersForPopup(PopupView popupView)
    {
      if (popupView.GetType() == typeof(NotEnoughCoinsPopupView))
      {
        (popupView as NotEnoughCoinsPopupView).Confirmed -= HandleGetMoreCoinsConfirmed;
      }
      else if (popupView is ConfirmHintUsePopupView)
      {
        (popupView as ConfirmHintUsePopupView).Confirmed -= HandleHintUseConfirmed;
        (popupView as ConfirmHintUsePopupView).Denied -= HandleHintUseDenied;
      }
    }

    public event PopupManagerControllerPopupQueueStartedEventHandler PopupQueueStarted;
    public event PopupManagerControllerPopupQueueEndedEventHandler PopupQueueEnded;

    public void ShowGameCompletionScreen()
    {
      // The completion view is not built here: closing the level leads to HandleLevelClosed, which
      // builds it. With no current level, nothing closes and no view appears yet.
      _showGameCompletionView = true;

      if (_currentLevel != null)
      {
        _currentLevel.Close();
      }
    }

    private void CreateGameCompletionView()
    {
      // The prefab's own scale is saved before re-parenting and put back afterwards, and the view
      // is centred in its container.
      GameCompletionView gameCompletionView = Instantiate(gameCompletionViewPrefab) as GameCompletionView;
      Vector3 scale = gameCompletionView.transform.localScale;

      gameCompletionView.transform.parent = gameCompletionContainer;
      gameCompletionView.transform.localScale = scale;
      gameCompletionView.transform.localPosition = Vector3.zero;
      gameCompletionView.Reset();
      gameCompletionView.Open();
    }

    #endregion

    #region Event handlers

    protected override void CreateEventListeners()
    {
      popupsManager.PopupClose += HandlePopupClose;
      popupsManager.PopupQueueStarted += HandlePopupQueueStarted;
      popupsManager.PopupQueueEnded += HandlePopupQueueEnded;

      // Only the coins shop's queue-start event is relayed, through the same PopupQueueStarted as
      // the popup manager's.
      coinsShopController.PopupQueueStarted += HandlePopupQueueStarted;
    }

    protected override void RemoveEventListeners()
    {
      popupsManager.PopupClose -= HandlePopupClose;
      popupsManager.PopupQueueStarted -= HandlePopupQueueStarted;
      popupsManager.PopupQueueEnded -= HandlePopupQueueEnded;

      coinsShopController.PopupQueueStarted -= HandlePopupQueueStarted;
    }

    /// <summary>
    /// The previous level is closed only now that the new one has loaded; then _currentLevel, not
    /// the passed view, is opened.
    /// </summary>
    private void HandleLevelLoaded(LevelView level)
    {
      if (level != null)
      {
        level.Loaded -= HandleLevelLoaded;

        if (_previousLevel != null)
        {
          _previousLevel.Close();
          _previousLevel = null;
        }

        _currentLevel.Open();
      }
    }

    private void HandleLevelOpened(View view)
    {
      if (view != null)
      {
        view.Opened -= HandleLevelOpened;
        if (_keyboard != null)
        {
          _keyboard.Open();
        }
      }
    }

    /// <summary>
    /// Destroys the closed level's object. The completion check runs on every level close,
    /// including when the previous level is closed in HandleLevelLoaded.
    /// </summary>
    private void HandleLevelClosed(View view)
    {
      if (view != null)
      {
        view.Closed -= HandleLevelClosed;
        (view as LevelView).LetterPress -= HandleLevelLetterPress;
        Destroy(view.gameObject);
      }

      if (_showGameCompletionView)
      {
        CreateGameCompletionView();
      }
    }

    private void HandleLevelLetterPress(int letterIndex)
    {
      if (LetterPress != null)
        LetterPress(letterIndex);
    }

    public event KeyboardKeyPressEventHandler KeyPress;

    public event WordLetterPressEventHandler LetterPress;

    public event LevelViewContinueEventHandler Continue;

    public event ViewOpenedEventHandler LevelOpened;

    public event LevelViewHintButtonClickEventHandler HintButtonClick;

    private void HandleLevelContinue(LevelView level)
    {
      if (level != null)
      {
        level.Continue -= HandleLevelContinue;
      }

      // Continue is raised with null instead of the level view.
      if (Continue != null)
        Continue(null);
    }

    private void HandleLevelHintButtonClick(HintType hintButton)
    {
      if (!_buttonsLocked)
      {
        ShowConfirmationPopupForHint(hintButton);
      }
    }

    /// <summary>
    /// Opening the keyboard marks the level as ready: LevelOpened is raised with null and hint
    /// clicks are unlocked.
    /// </summary>
    private void HandleKeyboardOpened(View view)
    {
      if (LevelOpened != null)
      {
        LevelOpened(null);
      }

      _buttonsLocked = false;
    }

    /// <summary>
    /// Destroys the closed keyboard, including one that CreateKeyboard replaced.
    /// </summary>
    private void HandleKeyboardClosed(View view)
    {
      if (view != null)
      {
        (view as KeyboardView).KeyPress -= HandleKeyboardKeyPress;
        view.Closed -= HandleKeyboardClosed;
        Destroy(view.gameObject);
      }
    }

    private void HandleKeyboardKeyPress(int letterID)
    {
      if (KeyPress != null)
        KeyPress(letterID);
    }

    private void HandleCoinsNumberViewButtonClick()
    {
      ShowBuyCoinsPopup();
    }

    private void HandlePopupQueueStarted()
    {
      if (PopupQueueStarted != null)
        PopupQueueStarted();
    }

    private void HandlePopupQueueEnded()
    {
      if (PopupQueueEnded != null)
        PopupQueueEnded();
    }

    private void HandlePopupClose(PopupView popupView)
    {
      RemoveCustomEventListenersForPopup(popupView);
    }


    /// <summary>
    /// Raises the hint stored when the popup was shown; _hintButton is not cleared here, only on
    /// deny.
    /// </summary>
    private void HandleHintUseConfirmed()
    {
      if (_hintButton != HintType.None && HintButtonClick != null)
      {
        HintButtonClick(_hintButton);
      }
    }

    private void HandleHintUseDenied()
    {
      _hintButton = HintType.None;
    }

    /// <summary>
    /// Leads from the not-enough-coins popup to the buy-coins popup, which still checks the
    /// internet connection first.
    /// </summary>
    private void HandleGetMoreCoinsConfirmed()
    {
      ShowBuyCoinsPopup();
    }

    private void BackButtonClick()
    {
      SimpleSingleton<ScenesManager>.Instance.ShowPreviousScene();
    }

    #endregion

    #endregion
  }
}
