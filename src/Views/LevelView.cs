/*
 * Runs one level screen. It forwards letter presses and hint clicks from its child views as its
 * own events, feeds the level data to the image, word and question bar views, and keeps shaking a
 * random hint icon. Finish closes the children in a staggered order and shrinks the image. Only
 * after that does a coroutine create the completion view, whose continue click is raised again as
 * Continue. The view enters from the right edge and leaves to the left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Tortavel.Utils.UserInterface;
using Tortavel.Audio;

namespace OBTARO.Facemania.Views
{
	public class LevelView :  View 
	{		
		public event LevelViewLoadedEventHandler Loaded;
		public event WordLetterPressEventHandler LetterPress;
		public event LevelViewContinueEventHandler Continue;
		public event LevelViewHintButtonClickEventHandler HintButtonClick;
		
		public LevelImageView imageView;
		public LevelWordView wordView;
		public LevelQuestionBarView questionBarView;
		
		public LevelHintButtonView[] hintButtons;
		
		public LevelCompletionView levelCompletionViewPrefab;
		
		/// <summary>
		/// The delay in seconds between hint buttons and question bar close animation.
		/// </summary>
		public float delayBetweenElementsCloseAnimation = 0.2f;
		
		public AudioClip completionSound;
		public AudioClip incorrectWordSound;
		
		public Texture Image
		{
			get
			{
				return imageView.Image;
			}
		}
		
		private string _levelTitle;
		private string _levelTitleInfo;
		private string _funFactLocalised;
		private string _wikipediaLinkLocalised;
		
		private bool _finishAnimationStarted = false;
		
		private float _hintShakeTimer = 0f;
		private float _hintShakeDelay = 0f;
		
		private LevelHintButtonView _previouslyShakedHintButton;
		
		/// <summary>
		/// Reset after Initialize calls ResetAnimation, which places the view one screen width to
		/// the right before it opens.
		/// </summary>
		private void Awake()
		{
			Initialize();
			Reset();
		}
		
		/// <summary>
		/// Loaded fires before the view is scaled, so handlers run before the new scale is applied.
		/// </summary>
		private void Start()
		{		
			if(Loaded != null)
			{
				Loaded(this);
			}
			// Scale view
			
			float newScale = ResolutionSwitch.AdjustScale(640f);
			transform.localScale = Vector3.one * newScale;
			imageView.UpdateScale(newScale);
		}
		
		/// <summary>
		/// Every 10s a random hint icon shakes, never the same one twice in a row unless it is the
		/// only button. With none the index fails.
		/// </summary>
		private void Update()
		{
			_hintShakeTimer += Time.deltaTime;
			if(_hintShakeTimer >= _hintShakeDelay)
			{
				LevelHintButtonView hintButton;
				do
				{
					hintButton = hintButtons[Random.Range(0, hintButtons.Length)];
				}
				while(hintButton == _previouslyShakedHintButton && hintButtons.Length > 1);
				hintButton.ShakeIcon();
				_previouslyShakedHintButton = hintButton;
				
				// Both bounds are 10, so the next shake always comes after 10 seconds.
				_hintShakeDelay = UnityEngine.Random.Range(10f, 10f);
				_hintShakeTimer = 0f;
			}
		}
		
		private void OnDestroy()
		{
			wordView.LetterPress -= HandleWordViewLetterPress;
		}
		
		/// <summary>
		/// The letter-press forwarding and the shake timer are set up only when every required
		/// reference is assigned.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			
			if(!CheckForErrors())
			{
				wordView.LetterPress += HandleWordViewLetterPress;
				_hintShakeDelay = UnityEngine.Random.Range(10f, 10f);
				_hintShakeTimer = 0f;
			}
		}
		
		/// <summary>
		/// Returns true if any required reference is missing, after logging a warning for each one.
		/// </summary>
		private bool CheckForErrors()
		{
			bool hasErrors = false;
			
			if(imageView == null)
			{
				ZedLogger.LogWarning("Image view is not set for level view.");
				hasErrors = true;
			}
			
			if(wordView == null)
			{
				ZedLogger.LogWarning("Word view is not set for level view.");
				hasErrors = true;
			}
			
			if(questionBarView == null)
			{
				ZedLogger.LogWarning("Question bar view is not set for level view.");
				hasErrors = true;
			}
			
			if(levelCompletionViewPrefab == null)
			{
				ZedLogger.LogWarning("Level completion view is not set for level view.");
				hasErrors = true;
			}
			
			return hasErrors;
		}
		
		/// <summary>
		/// Title, info, fun fact and link are kept until the completion view is built; the level
		/// position picks the image effect.
		/// </summary>
		public void SetData(
			string title, 
			string question, 
			string titleInfo, 
			string[] words, 
			string image, 
			string funFactLocalised, 
			string wikipediaLinkLocalised,
			int levelPosition
		)
		{
			_levelTitle = title;
			_levelTitleInfo = titleInfo;
			_funFactLocalised = funFactLocalised;
			_wikipediaLinkLocalised = wikipediaLinkLocalised; 
			
			imageView.LoadImage(image, levelPosition);
			wordView.SetNumberOfLetters(words);
			questionBarView.SetQuestion(question);
		}
		
		public void UpdateLevelImageDistortion(float percents)
		{
			//distortion is changed in update, children may already be destroyed
			if(imageView){
				imageView.UpdateLevelImageDistortion(percents);
			}
		}
		
		/// <summary>
		/// Setting this flag first makes HideHintButton ignore later calls. With three hint buttons
		/// and a 0.2 step, the buttons close at delays 0, 0.2 and 0.4 and the question bar at 0.6.
		/// The image shrink waits for the value the question bar's Close returns, and the
		/// completion view waits for the total the image returns.
		/// </summary>
		public void Finish(float playtime, int coins, int bonusCoins)
		{
			_finishAnimationStarted = true;
			
			if(completionSound != null)
			{
				SimpleSingleton<AudioManager>.Instance.PlaySound(completionSound);
			}
			
			wordView.Close();
			
			int i = 0;
			float delay = 0;		
			foreach(LevelHintButtonView hintButton in hintButtons)
			{
				hintButton.closeAnimationSettings.delay = delayBetweenElementsCloseAnimation * i;
				hintButton.Close();
				i++;
			}
			
			questionBarView.closeAnimationSettings.delay = delayBetweenElementsCloseAnimation * i;
			delay = questionBarView.Close();

			float imageViewCloseAnimationDelay = imageView.FinishWithDelay(delay);
			
			StartCoroutine(ShowLevelCompletionViewWithDelay(imageViewCloseAnimationDelay, playtime, coins, bonusCoins));
		}
		
		public void DisplayIncorrectWordMessage()
		{
			
			if(incorrectWordSound != null)
			{
				SimpleSingleton<AudioManager>.Instance.PlaySound(incorrectWordSound);
			}
			
			wordView.DisplayIncorrectWordMessage();
		}
		
		public void SetPlayerWord(string word, bool revealLetterHintUsed)
		{
			wordView.SetPlayerWord(word, revealLetterHintUsed);
		}
		
		/// <summary>
		/// Closes every button of the given type, so duplicates of a type all close.
		/// </summary>
		public void HideHintButton(HintType hintButton)
		{
			if(_finishAnimationStarted)
			{
				return;
			}
			
			foreach(LevelHintButtonView button in hintButtons)
			{
				if(button.GetHintType() == hintButton)
				{
					button.Close();
				}
			}
		}
		
		private IEnumerator ShowLevelCompletionViewWithDelay(float delay, float playtime, int coins, int bonusCoins)
		{
			yield return new WaitForSeconds(delay);
			
			ShowLevelCompletionView(playtime, coins, bonusCoins);
		}
		
		private void ShowLevelCompletionView(float playtime, int coins, int bonusCoins)
		{
			// The completion view is parented here and given identity local scale and position so
			// it fits inside this view's scaled space.
			LevelCompletionView levelCompletionView = Object.Instantiate(levelCompletionViewPrefab) as LevelCompletionView;
			
			levelCompletionView.transform.parent = transform;
			levelCompletionView.transform.localScale = Vector3.one;
			levelCompletionView.transform.localPosition = Vector3.zero;
			
			levelCompletionView.SetTitle(_levelTitle, _levelTitleInfo);
			levelCompletionView.SetPlaytime(playtime);
			levelCompletionView.SetCoins(coins, bonusCoins);
			levelCompletionView.SetFunFact(_funFactLocalised);
			levelCompletionView.SetWikipediaLink(_wikipediaLinkLocalised);
			// Passes the image view's RenderTexture, which the completion view uses for sharing.
			levelCompletionView.SetImageRef( Image );
			
			levelCompletionView.ContinueClick += HandleLevelCompletionViewContinueButtonClick;
			
			// Reset runs after all data is set and the handler is attached, and Open comes last.
			levelCompletionView.Reset();
			levelCompletionView.Open();
		}
		
		/// <summary>
		/// Slides x to 0 and keeps y and z. The tutorial positions are broadcast only after the
		/// open delay and duration have passed, once the buttons have reached their places.
		/// </summary>
		protected override float PlayOpenAnimation ()
		{
			float delay = this.openAnimationSettings.delay + this.openAnimationSettings.duration;
			
			iTween.Stop(base.gameObject);
			iTween.MoveTo(base.gameObject, iTween.Hash(
				iTweenParameters.position, GetOpenPosition(),
				iTweenParameters.delay, this.openAnimationSettings.delay,
				iTweenParameters.time, this.openAnimationSettings.duration,
				iTweenParameters.easetype, iTween.EaseType.easeOutExpo,
				iTweenParameters.islocal, true
				));


			base.PlayOpenAnimation();
			
			StartCoroutine(InitiTutorialWithDelay(openAnimationSettings.delay + openAnimationSettings.duration));
			
			return delay;
		}
		
		/// <summary>
		/// Slides to minus one screen width. With a width of 640, the view starts at 640, opens to
		/// 0 and closes to -640.
		/// </summary>
		protected override float PlayCloseAnimation ()
		{
			float delay = this.closeAnimationSettings.delay + this.closeAnimationSettings.duration;

			iTween.Stop(base.gameObject);
			iTween.MoveTo(base.gameObject, iTween.Hash(
				iTweenParameters.position, GetClosePosition(),
				iTweenParameters.delay, this.closeAnimationSettings.delay,
				iTweenParameters.time, this.closeAnimationSettings.duration,
				iTweenParameters.easetype, iTween.EaseType.easeInExpo,
				iTweenParameters.islocal, true
				));

			base.PlayCloseAnimation();
			
			return delay;
		}
		
		protected override void ResetAnimation ()
		{
			transform.localPosition = GetStartPosition();
		}
		
		private IEnumerator InitiTutorialWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			
			wordView.BroadcastTutorialPositionMessage();
			foreach(LevelHintButtonView hintButton in hintButtons)
			{
				hintButton.BroadcastTutorialPositionMessage();
			}
		}
		
		private Vector3 GetStartPosition()
		{
			Vector3 position = Vector3.zero;
			position.x = ResolutionSwitch.screenSize.width;
			
			return position;
		}
		
		private Vector3 GetOpenPosition()
		{
			Vector3 localPosition = transform.localPosition;
			localPosition.x = 0;
			return localPosition;
		}
		
		private Vector3 GetClosePosition()
		{
			Vector3 localPosition = transform.localPosition;
			localPosition.x = -ResolutionSwitch.screenSize.width;
			return localPosition;
		}
		
		private void RemoveLetterHintButtonClicked(GameObject button)
		{
			if(HintButtonClick != null)
			{
				HintButtonClick(HintType.RemoveLetter);
			}
		}
		
		private void RevealLetterHintButtonClicked(GameObject button)
		{
			if(HintButtonClick != null)
			{
				HintButtonClick(HintType.RevealLetter);
			}
		}
		
		private void SkipLevelHintButtonClicked(GameObject button)
		{
			if(HintButtonClick != null)
			{
				HintButtonClick(HintType.SkipLevel);	
			}
		}
		
		private void MakeImageClearerButtonClicked(GameObject button)
		{
			if(HintButtonClick != null)
			{
				HintButtonClick(HintType.ClearImage);
			}
		}
		
		private void SocialHintButtonClicked(GameObject button)
		{
			if(HintButtonClick != null)
			{
				HintButtonClick(HintType.SocialHelp);	
			}
		}
		
		private void HandleWordViewLetterPress(int letterIndex)
		{
			if(LetterPress != null)
			{
				LetterPress(letterIndex);
			}
		}
		
		/// <summary>
		/// Unsubscribes from the completion view before raising Continue.
		/// </summary>
		private void HandleLevelCompletionViewContinueButtonClick (LevelCompletionView view)
		{
			if(view != null)
			{
				view.ContinueClick -= HandleLevelCompletionViewContinueButtonClick;
			}
			
			if(Continue != null)
			{
				Continue(this);
			}
		}
		
	}
}
