/*
 * Runs the end-of-level screen: it shows the title, the coin results, a fun fact and an optional
 * link, and lets the player share a captured image or continue. LevelView creates it, calls the
 * Set methods to fill it, then calls Reset and Open. The share handlers all build a localisation
 * key with getLocalisation and pass the text to ShareViaMedia, which needs the image given to
 * SetImageRef. Continue can come from a button or a long left swipe, but it is raised at most once
 * per instance. The static swipe subscription is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using Tortavel.Audio;
using Tortavel.Localisation;
using OBTARO.Facemania.API;
using OBTARO.Facemania.Controllers;

namespace OBTARO.Facemania.Views
{
	public class LevelCompletionView :  View
	{
		
		/// <summary>
		/// Base key for the share text; getLocalisation adds the optional suffix and "_GP" to it.
		/// </summary>
		private const string labelID = "SHARE_GAME_COMPLETION";
		private const string twitterSuffix = "_TWITTER";
		
		public event LevelCompletionViewContinueButtonClickEventHandler ContinueClick;
		
		public UILabel levelTitle;
		public UILabel levelTitleInfo;
		public UILabel headerLabel;
		public UILabel subheaderLabel;
		public LevelCompletionCoinsLabelView coinsLabel;
		public LevelCompletionCoinsLabelView bonusCoinsLabel;
		public LevelCompletionCoinsLabelView totalCoinsLabel;
		public LevelCompletionCoinsView coinsView;

		public UIAnchor bottomAnchor;
		
		public LevelCompletionFunFactView funFactView;
		public Transform coinsAndNavigationContainer;
		
		public SlidingView wikipediaButtonView;
		
		/// <summary>
		/// Lets Update skip one frame, so the bottom anchor is still enabled for the first frame
		/// before it is switched off.
		/// </summary>
		private bool skipFirstUpdate = true;
		
		/// <summary>
		/// Stays null when SetWikipediaLink gets null, so WikipediaButtonClick then does nothing.
		/// </summary>
		private string _wikipediaLink;
		private Texture _imageRef;
		/// <summary>
		/// One-shot latch: once set, ContinueButtonClick ignores every later call, whether it comes
		/// from the button or from a swipe.
		/// </summary>
		private bool _continueButtonClick = false;
		
		private void Update()
		{
			if(skipFirstUpdate){ skipFirstUpdate=false; return;}
			
			if(bottomAnchor.enabled){
				bottomAnchor.enabled=false;
			}
			
		}
		
		/// <summary>
		/// EasyTouch.On_SwipeEnd is a static event, so unhooking it here stops a destroyed view
		/// from still receiving swipes.
		/// </summary>
		private void OnDestroy()
		{
			_imageRef = null;
			RemoveEventListeners();
		}
		
		protected override void Initialize()
		{
			base.Initialize();
			
			CreateEventListeners();
		}
		
		/// <summary>
		/// Child views are reset first, then coinsView, then the base view.
		/// </summary>
		public override void Reset()
		{
			View[] childViews = GetChildViews();
			foreach(View view in childViews)
			{
				view.Reset();
			}
			coinsView.Reset();
			base.Reset ();
		}
		
		public void SetTitle(string title, string titleInfo)
		{
			if(levelTitle != null)
			{
				levelTitle.text = title;
				
				//resize label localized
				var localize = levelTitle.GetComponent<LocalizeLabel>();
				if(localize != null)
					localize.Resize();
			}
			
			if(levelTitleInfo != null){
				levelTitleInfo.text = titleInfo;
			}
			
			//clean title info if we have 640x480 resolution
			if(levelTitleInfo != null && UIRoot.list[0].activeHeight <= 960){
				levelTitleInfo.text = string.Empty;
			}
		}
		
		public void SetPlaytime(float playtime)
		{
		}
		
		/// <summary>
		/// With no bonus, only the plain coin count is shown and the bonus and total labels are
		/// cleared. For example, if coinsLabel opens at delay d, the bonus label opens at d+3 and
		/// the total label at d+6. Each of the first two labels is given an auto-close time of 2,
		/// one second less than the 3-second gap.
		/// </summary>
		public void SetCoins(int coins, int bonusCoins)
		{
			coinsView.SetNumberOfCoins(coins);
			coinsLabel.SetNumberOfCoins(coins);
			if(bonusCoins > 0){
				float timeClose = 3f;
				bonusCoinsLabel.SetNumberOfCoins(bonusCoins);
				totalCoinsLabel.SetNumberOfCoins(coins+bonusCoins);
				
				//register animation based on first label
				bonusCoinsLabel.openAnimationSettings.delay = coinsLabel.openAnimationSettings.delay + timeClose;
				totalCoinsLabel.openAnimationSettings.delay = bonusCoinsLabel.openAnimationSettings.delay + timeClose;
				
				//make sure first label is -1s faster
				coinsLabel.AutoClose(timeClose-1f);
				bonusCoinsLabel.AutoClose(timeClose-1f);
			}
			else{
				bonusCoinsLabel.Clear();
				totalCoinsLabel.Clear();
			}
		}
		
		private IEnumerator CloseViewWithDelay(View view, float delay)
		{
			yield return new WaitForSeconds(delay);
			view.Close();
		}
		
		public void SetFunFact(string funFactLocalised)
		{
			if(funFactLocalised != null)
			{
				if(funFactView != null)
				{
					funFactView.SetFunFactText(funFactLocalised);
				}
			}
			else
			{
				if(funFactView != null)
				{
					funFactView.Disable();
				}
			}
		}
		
		/// <summary>
		/// A null link disables the button view; otherwise the link is only stored until the button
		/// is clicked.
		/// </summary>
		public void SetWikipediaLink(string wikipediaLinkLocalised)
		{
			if(wikipediaLinkLocalised != null)
			{
				_wikipediaLink = wikipediaLinkLocalised;
			}
			else
			{
				if(wikipediaButtonView != null)
				{
					wikipediaButtonView.Disable();
				}
			}
		}
		
		public void SetImageRef( Texture imageRef )
		{
			_imageRef = imageRef;
		}
		
		/// <summary>
		/// Takes the collider off the pressed button and raises ContinueClick on the first call
		/// only. The swipe path passes null as the button.
		/// </summary>
		private void ContinueButtonClick(GameObject button)
		{
			if(!_continueButtonClick)
			{
				Radical.RemoveComponent(button, typeof(Collider));
				
				if(ContinueClick != null)
				{
					ContinueClick(this);
				}
				_continueButtonClick = true;
			}
		}
		
		private void WikipediaButtonClick(GameObject button)
		{
			if(_wikipediaLink != null)
			{
				if (_wikipediaLink.Contains("http://") || _wikipediaLink.Contains("https://"))
				{
					
				} else {
					_wikipediaLink = "http://" + _wikipediaLink;
				}
				string[] segments = _wikipediaLink.Split('/');
				string encodedURL = string.Empty;
				for (int i = 0; i < segments.Length; i++) {
					if( i < segments.Length - 1){
						encodedURL = encodedURL + segments[i] + "/";
					} else {
						encodedURL = encodedURL + WWW.EscapeURL(WWW.UnEscapeURL(segments[i]));
					}
				}
				
				if (Application.platform == RuntimePlatform.Android) 
				{
					
					EtceteraAndroid.showWebView(encodedURL);
				}
			}
		}
		
		/// <summary>
		/// Shares natively when the platform supports it. Otherwise it opens a share popup, but
		/// only if an image is set, and hides the header and subheader until that popup's Closing
		/// event fires.
		/// </summary>
		private void FacebookButtonClick(GameObject button)
		{
			string localization = SimpleSingleton<LocalizationManager>.Instance.Get( getLocalisation(false), LocalizationPages.GameScreen );
			
			if(SimpleSingleton<APIManager>.Instance.Social.HasNativeSupport(SocialMedia.Facebook)){
				ShareViaMedia(SocialMedia.Facebook, localization);
			}else{
				if(_imageRef != null)
				{
					NGUITools.SetActive(headerLabel.gameObject, false);
					NGUITools.SetActive(subheaderLabel.gameObject, false);
					
					SocialSharePopupView socialSharePopupView = PopupManagerController.Instance.ShowSocialSharePopup( _imageRef, localization, true );
					socialSharePopupView.Closing += OnSocialSharePopupClosing;
				}
			}
						
		}
		
		private void TwitterButtonClick(GameObject button)
		{
			string localization = SimpleSingleton<LocalizationManager>.Instance.Get( getLocalisation(true), LocalizationPages.GameScreen );
			
			ShareViaMedia(SocialMedia.Twitter, localization);
		}
		
		private void EmailButtonClick(GameObject button){
			
			string localization = SimpleSingleton<LocalizationManager>.Instance.Get( getLocalisation(false), LocalizationPages.GameScreen );
			
			ShareViaMedia(SocialMedia.Email, localization);
		}
		
		/// <summary>
		/// Does nothing without an image. The texture is cast to RenderTexture, written to disk as
		/// a PNG, and both the path and the bytes are passed to the social API.
		/// </summary>
		private void ShareViaMedia(SocialMedia media, string text)
		{
			if(_imageRef != null)
			{
				byte[] bytes = ResourcesImagesLoader.GetBytesForRenderTexture( _imageRef as RenderTexture );
				string path = ResourcesImagesLoader.SaveBytesToDisk("temp_image.png", bytes);
				
				SimpleSingleton<APIManager>.Instance.Social.PostTextAndImage("Facemania", text, path, bytes, media);
			}
		}
		
		private void CreateEventListeners()
		{
			EasyTouch.On_SwipeEnd += HandleEasyTouchOnSwipeEnd;
			
			if(funFactView != null)
			{
				funFactView.Expand += HandleFunFactViewExpand;
			}
		}
		
		private void RemoveEventListeners()
		{
			EasyTouch.On_SwipeEnd -= HandleEasyTouchOnSwipeEnd;
			
			if(funFactView != null)
			{
				funFactView.Expand -= HandleFunFactViewExpand;
			}
		}
		
		private void HandleEasyTouchOnSwipeEnd (Gesture gesture)
		{
			ZedLogger.Log(gesture.swipeLength);
			
			// Only a left swipe longer than 150 counts as pressing continue.
			if(gesture.swipe == EasyTouch.SwipeType.Left && gesture.swipeLength > 150f)
			{
				ContinueButtonClick(null);
			}
		}
		
		private void HandleFunFactViewExpand(float expandAmount)
		{
			if(coinsAndNavigationContainer != null)
			{
				// Moves the coins and navigation block down by the amount the fun fact expanded,
				// keeping x and z at zero.
				coinsAndNavigationContainer.localPosition = new Vector3(0, -expandAmount, 0);
			}
		}
		
		private void OnSocialSharePopupClosing(View view)
		{
			// The handler unsubscribes itself, so every popup opened by FacebookButtonClick
			// restores the labels once.
			view.Closing -= OnSocialSharePopupClosing;
			
			NGUITools.SetActive(headerLabel.gameObject, true);
			NGUITools.SetActive(subheaderLabel.gameObject, true);
		}
		
		/// <summary>
		/// Returns "SHARE_GAME_COMPLETION_GP" for false and "SHARE_GAME_COMPLETION_TWITTER_GP" for
		/// true.
		/// </summary>
		private string getLocalisation(bool twitter)
		{
			return labelID + (twitter ? twitterSuffix : string.Empty) + "_GP";
		}
	}
}
