/*
 * Login/logout button for Facebook whose caption and bonus line follow the login state passed to
 * SetLoginState; a click is forwarded to listeners of Login.
 */
using Tortavel.Localisation;

namespace OBTARO.Facemania.Views
{
  public class FacebookLoginView : View
  {
    public UILabel buttonLabel;
    public UISprite buttonBody;
    public UISprite buttonIcon;
    public UISprite buttonShadow;

    public UILabel rewardLabel;

    public string loginButtonKey = "BUTTON_LOGIN";
    public string logoutButtonKey = "BUTTON_LOGOUT";
    public string facebookBonusKey = "LABEL_FACEBOOK_BONUS";

    #region Events
    public event System.Action Login;
    #endregion

    #region Interface Methods
    public void SetLoginState(bool loggedIn, bool alreadyRewarded)
    {
      // The caption is switched by changing the key on the label's LocalizeLabel and
      // re-localizing; without that component the text stays as it is.
      Tortavel.Localisation.LocalizeLabel localizeLabel = buttonLabel.GetComponent<Tortavel.Localisation.LocalizeLabel>();
      if (localizeLabel != null)
      {
        localizeLabel.wordKey = loggedIn ? logoutButtonKey : loginButtonKey;
        localizeLabel.Localize(LocalizationManager.Instance);
      }
      
      // The bonus text appears only when logged out and not yet rewarded. The localized string is
      // used as a format pattern, with the configured Facebook login reward filling its
      // placeholder.
      rewardLabel.text = !loggedIn && !alreadyRewarded ? 
        string.Format(Tortavel.Localisation.LocalizationManager.Instance.Get(facebookBonusKey, LocalizationPages.MainMenu), GlobalSettings.Instance.GetFacebookLoginReward()) :
        string.Empty;
    }

    private void OnLoginButtonClick()
    {
      if (Login != null)
      {
        Login();
      }
    }
    #endregion
  }
}
