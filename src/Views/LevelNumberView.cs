/*
 * Shows the level number on a background sprite whose width is stretched to fit the text.
 * Development builds also show the level id.
 */
using UnityEngine;

using OBTARO.Facemania.Controllers;

namespace OBTARO.Facemania.Views
{
  public class LevelNumberView : View
  {
    public UILabel label;
    public UISprite backgroundSprite;
    public float padding = 10f;
    public float minimumBackgroundWidth = 100f;
   
    #region Interface Methods
    protected override void Initialize()
    {
			base.Initialize();

      CheckForErrors();
    }

    private bool CheckForErrors()
    {
      bool error = false;

      if (label == null)
      {
        ZedLogger.LogWarning("Label is not set for level number view.");
        error = true;
      }

      if (backgroundSprite == null)
      {
        ZedLogger.LogWarning("Background sprite is not set for level number view.");
        error = true;
      }

      return error;
    }

    public void SetLevelNumber(int levelNumber, int levelID)
    {
      label.text = levelNumber.ToString();
      if (levelID >= 0 && GlobalSettings.Instance.DevelopmentBuild)
      {
        // The id is appended only when it is non-negative and the build is a development build,
        // for example "12 #340".
        label.text += " #" + levelID.ToString() + string.Empty;
      }
      Bounds textBounds = NGUIMath.CalculateRelativeWidgetBounds(label.transform);
      Vector3 bgScale = backgroundSprite.transform.localScale;

      // Width is the text width in label units times the label's scale plus padding on both sides.
      // For example, 3 × 24 + 2 × 10 = 92, which is then raised to the 100 minimum.
      bgScale.x = textBounds.size.x * label.transform.localScale.x + padding * 2;

      if (bgScale.x < minimumBackgroundWidth)
      {
        bgScale.x = minimumBackgroundWidth;
      }

      backgroundSprite.transform.localScale = bgScale;
    }
    #endregion
  }
}
