/*
 * Lays out the answer as a grid of LevelWordLetterView cells. SetNumberOfLetters creates one cell
 * per character across all words in order, and PositionButtons wraps them into centered lines with
 * a one-cell gap between words on the same line. SetPlayerWord fills the cells by flat index, and
 * letter clicks come back as LetterPress with that index unless the view is blocked. Open and
 * close are passed on to every cell with a 0.1 s stagger.
 */
using UnityEngine;

using System.Collections.Generic;

using OBTARO.Facemania.Events;

namespace OBTARO.Facemania.Views
{
	public class LevelWordView : View
	{
		#region Inner Classes
		/// <summary>
		/// Ordered cells of one word or one layout line; a null entry is an empty gap cell.
		/// </summary>
		private class ButtonsGroup
		{
			private List<Transform> _buttons;

			public ButtonsGroup()
			{
				_buttons = new List<Transform>();
			}

			public void Clear()
			{
				_buttons.Clear();
			}

			public void AddButton(Transform button)
			{
				_buttons.Add(button);
			}

			public List<Transform> Buttons
			{
				get
				{
					return _buttons;
				}
			}
		}
		#endregion

    private const string emptySpaceName = "empty space";

		public LevelWordLetterView wordLetterViewPrefab;

		/// <summary>
		/// Flat list of all letter cells across all words; a cell's index here is the index used by
		/// SetPlayerWord and LetterPress.
		/// </summary>
		private List<LevelWordLetterView> lettersButtons;
    private bool _blocked;

		public int cellWidth = 62;
		public int cellHeight = 62;
		public int maxPerLine = 12;

    /// <summary>
    /// A line with more cells than this shrinks the whole view; 0 turns shrinking off.
    /// </summary>
    public int scaleDownIfMoreThanElements;
    public float scaleDownFactor = 0.1f;

		#region Events
		public event WordLetterPressEventHandler LetterPress;
		#endregion
		#region Interface Methods
		protected override void Initialize()
		{
			base.Initialize();

      if (!CheckForErrors())
      {
        _blocked = false;

        lettersButtons = new List<LevelWordLetterView>();
      }
		}

    private bool CheckForErrors()
    {
      bool error = false;

      if (wordLetterViewPrefab == null)
      {
        ZedLogger.LogWarning("Word letter view prefab is not set in level word view.");
        error = true;
      }

      return error;
    }

    private void OnDestroy()
    {
      // Unsubscribes from each cell's click event.
      foreach (LevelWordLetterView letterButton in lettersButtons)
      {
        letterButton.ButtonClick -= HandleLetterButtonButtonClick;
      }
    }

		public void SetNumberOfLetters(string[] words)
		{
      LevelWordLetterView button;
			List<ButtonsGroup> wordCharacters = new List<ButtonsGroup>();

			ButtonsGroup btnGroup;
			int letter = 0;
			foreach (string word in words)
			{
				btnGroup = new ButtonsGroup();
				for (int i = 0; i < word.Length; i++)
				{
          button = Instantiate(wordLetterViewPrefab) as LevelWordLetterView;
          // The counter runs across words, so {"ab","cde"} gives cells "0 letter" to "4 letter".
          button.name = letter.ToString() + " letter";
          button.transform.parent = this.transform;
          button.Reset();
          button.ButtonClick += HandleLetterButtonButtonClick;
          lettersButtons.Add(button);

					btnGroup.AddButton(button.transform);
					letter++;
				}
				wordCharacters.Add(btnGroup);
			}

			PositionButtons(wordCharacters);
		}

		public void SetPlayerWord(string word, bool revealLetterHintUsed)
		{
			// Character i goes to cell i, so the string is expected to have no gap characters
			// between words.
			char[] wordChars = word.ToCharArray();
			
			for (int i = 0; i < wordChars.Length; i++)
			{
        lettersButtons[i].SetLetter(wordChars[i].ToString(), revealLetterHintUsed);
			}
		}

    public void Block()
    {
      _blocked = true;
      foreach (LevelWordLetterView letter in lettersButtons)
      {
        letter.Block();
      }
    }
    #endregion

    public override float Close()
    {
      // Blocking first stops letter presses during the close animation.
      Block();
      return base.Close();
    }
    
    public void DisplayIncorrectWordMessage()
    {
      foreach (LevelWordLetterView button in lettersButtons)
      {
        button.DisplayIncorrectWordMessage();
      }
    }
    #region View Methods
    protected override float PlayOpenAnimation()
    {
      float tweenDuration = openAnimationSettings.delay + openAnimationSettings.duration;

      int i = 0;
      foreach (LevelWordLetterView letter in lettersButtons)
      {
        // Cells open one after another: with a 0.2 s delay they start at 0.2, 0.3, 0.4 s and so
        // on.
        letter.openAnimationSettings.delay = openAnimationSettings.delay + 0.1f * i;
        letter.Open();
        i++;
      }

      return tweenDuration;
    }

    protected override float PlayCloseAnimation()
    {
      float tweenDuration = closeAnimationSettings.delay + closeAnimationSettings.duration;

      int i = 0;
      foreach (LevelWordLetterView letter in lettersButtons)
      {
        letter.closeAnimationSettings.delay = closeAnimationSettings.delay + 0.1f * i;
        letter.Close();
        i++;
      }

      return tweenDuration;
    }

    /// <summary>
    /// The container itself is not animated; the cells run their own animations.
    /// </summary>
    protected override void ResetAnimation()
    {

    }
    #endregion
    #region Tutorial Methods
		public void BroadcastTutorialPositionMessage()
		{
			if (lettersButtons.Count > 0)
			{
        // Sends tutorial step 2 with the world-space center of the first cell; nothing is sent
        // when there are no cells.
        Messenger.Broadcast<int, Vector3>(EventsList.positionTutorialStep, 2, NGUIMath.CalculateAbsoluteWidgetBounds(lettersButtons[0].transform).center);
			}
		}
    #endregion
    #region Private Methods
    private void HandleLetterButtonButtonClick(LevelWordLetterView wordLetterView)
    {
      if (_blocked)
        return;

			if (wordLetterView != null && LetterPress != null)
			{
				LetterPress(lettersButtons.IndexOf(wordLetterView));
			}
    }

		private void PositionButtons(List<ButtonsGroup> words)
		{
			int availableSpaceForLetters = maxPerLine;
			int wordsCounter = 0;

			List<ButtonsGroup> sortedLetters = new List<ButtonsGroup>();
			ButtonsGroup letterLine = new ButtonsGroup();
			sortedLetters.Add(letterLine);

			foreach (ButtonsGroup word in words)
			{
				// check if there is space for the word and its gap on a line that already has a word
				if ((availableSpaceForLetters != maxPerLine) && (word.Buttons.Count + 1) > availableSpaceForLetters)
				{
					letterLine = new ButtonsGroup();
					sortedLetters.Add(letterLine);

					availableSpaceForLetters = maxPerLine;
				}
				else
				{
					// The gap is added only before a word that joins a line that already has
					// letters.
					if ((wordsCounter > 0) && (availableSpaceForLetters != maxPerLine))
					{
            letterLine.AddButton(null);
						availableSpaceForLetters -= 1;
					}
				}

				// A word longer than maxPerLine on an empty line is still placed whole, so that
				// line exceeds the limit and the remaining space goes negative.
				foreach(Transform btn in word.Buttons)
				{
					letterLine.AddButton(btn);
					availableSpaceForLetters -= 1;
				}

				// if there's no more space start a new line
				if (availableSpaceForLetters < 1)
				{
					letterLine = new ButtonsGroup();
					sortedLetters.Add(letterLine);
					availableSpaceForLetters = maxPerLine;
				}

				wordsCounter += 1;

				word.Clear();
			}
			words.Clear();
			// A last word that filled its line leaves an empty line behind.
			if (letterLine.Buttons.Count == 0)
				sortedLetters.Remove(letterLine);

			// reposition
			int yCounter = 0;
			int xCounter = 0;

			float lineWidthOffset = 0;
			// Centers lines vertically: with 2 lines and cellHeight 62 the offset is 31, so the
			// rows sit at y = 31 and y = -31.
			float lineHeightOffset = ((sortedLetters.Count - 1) * 0.5f) * cellHeight;

			foreach(ButtonsGroup line in sortedLetters)
			{
        // Gap cells count toward the threshold. For example, threshold 10, 12 cells and factor 0.1
        // multiply the scale by 0.8, and each further long line multiplies it again.
        if (scaleDownIfMoreThanElements > 0 && line.Buttons.Count > scaleDownIfMoreThanElements)
        {
          int diferenceInSize = line.Buttons.Count - scaleDownIfMoreThanElements;          
          this.transform.localScale *= (1.0f - diferenceInSize * scaleDownFactor);
        }

        // Centers a line horizontally: 10 cells of width 62 span x = -279 to +279.
        lineWidthOffset = ((line.Buttons.Count - 1) * 0.5f) * cellWidth;

				foreach (Transform btn in line.Buttons)
				{
          // Gap cells are not positioned but still take up a column.
          if (btn != null)
          {
            btn.localPosition = new Vector3(cellWidth * xCounter - lineWidthOffset, -(cellHeight * yCounter - lineHeightOffset), 0);
          }
					xCounter += 1;
				}

				xCounter = 0;
				yCounter += 1;

				line.Clear();
			}

			sortedLetters.Clear();
		}
		#endregion
	}
}
