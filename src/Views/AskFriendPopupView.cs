/*
 * Builds the "ask a friend" hint popup, which shares a localized help question and the current
 * puzzle image over Facebook, Twitter or email. SetData must be called with the image before a
 * share button is used, because ShareViaMedia only posts when that reference is set. Each ask
 * handler logs the hint use, resolves its message key through getLocalisation, shares, and then
 * closes the popup. Facebook falls back to the in-game social share popup when the platform has no
 * native Facebook support.
 */
using UnityEngine;


using OBTARO.Facemania.API;
using OBTARO.Facemania.Controllers;

using Tortavel.Localisation;


namespace OBTARO.Facemania.Views
{
  public class AskFriendPopupView : PopupView
  {
    private const string labelID = "POPUP_LABEL_HELP_QUESTION";
    private const string twitterSuffix = "_TWITTER";

    /// <summary>
    /// Image to attach to the share; set by SetData and cleared again in Close.
    /// </summary>
    private Texture _imageRef;

    #region Public Methods
    public void SetData(Texture imageRef)
    {
      _imageRef = imageRef;
    }
    #endregion

    #region Button Methods
    private void AskOnFacebook()
    {
      APIManager.Instance.Analytics.LogHintUse("Ask a friend (Facebook)", GameplayController.LastLevelNumber, GameplayController.LastLevelID);

      // Facebook and email use the plain key, so their message text is the same.
      string message = LocalizationManager.Instance.Get(getLocalisation(false), LocalizationPages.GameScreen);
      if (APIManager.Instance.Social.HasNativeSupport(SocialMedia.Facebook))
      {
        ShareViaMedia("Facemania", message, SocialMedia.Facebook);
      }
      else
      {
        // The fallback popup gets the raw texture rather than a saved file, so ShareViaMedia is
        // skipped on this path.
        PopupManagerController.Instance.ShowSocialSharePopup(_imageRef, message, true);
      }

      Close();
    }

    private void AskOnTwitter()
    {
      APIManager.Instance.Analytics.LogHintUse("Ask a friend (Twitter)", GameplayController.LastLevelNumber, GameplayController.LastLevelID);

      // Twitter gets its own text through the "_TWITTER" key variant.
      string message = LocalizationManager.Instance.Get(getLocalisation(true), LocalizationPages.GameScreen);
      ShareViaMedia("Facemania", message, SocialMedia.Twitter);

      Close();
    }

    private void AskOnEmail()
    {
      APIManager.Instance.Analytics.LogHintUse("Ask a friend (Email)", GameplayController.LastLevelNumber, GameplayController.LastLevelID);

      string message = LocalizationManager.Instance.Get(getLocalisation(false), LocalizationPages.GameScreen);
      ShareViaMedia("Facemania", message, SocialMedia.Email);

      Close();
    }

    /// <summary>
    /// Does nothing when no image is set. The texture is cast to RenderTexture, read into bytes and
    /// written to a temp file, and the social API is given both the file path and the bytes.
    /// </summary>
    private void ShareViaMedia(string subject, string message, SocialMedia media)
    {
      if (_imageRef != null)
      {
        byte[] imageBytes = ResourcesImagesLoader.GetBytesForRenderTexture(_imageRef as RenderTexture);
        string path = ResourcesImagesLoader.SaveBytesToDisk("temp_image.png", imageBytes);

        APIManager.Instance.Social.PostTextAndImage(subject, message, path, imageBytes, media);
      }
    }

    public override float Close()
    {
      float duration = base.Close();

      // Drops the image reference so a later opening does not share a stale picture until SetData
      // is called again.
      _imageRef = null;

      return duration;
    }
    #endregion

    /// <summary>
    /// Builds the localization key: getLocalisation(true) gives
    /// "POPUP_LABEL_HELP_QUESTION_TWITTER_GP" and getLocalisation(false) gives
    /// "POPUP_LABEL_HELP_QUESTION_GP".
    /// </summary>
    private string getLocalisation(bool twitter)
    {
      return labelID + 
        (twitter ? twitterSuffix : string.Empty) +
        "_GP";
    }
  }
}
