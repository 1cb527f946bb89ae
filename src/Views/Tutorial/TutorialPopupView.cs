/*
 * Tutorial speech bubble that resizes its body and shadow to fit the label text on Start. It fades
 * in while sliding into its rest position on open, closes itself showDuration seconds after the
 * open finishes, and fades out while sliding on past the rest position on close. _initialPosition
 * is the rest point that all these movements are measured from.
 */
using UnityEngine;

using System.Collections;

namespace OBTARO.Facemania.Views.Tutorial
{
  public class TutorialPopupView : View
  {
    public UILabel label;
    public UISprite body;
    public UISprite shadow;
    public UISprite arrow;

    /// <summary>
    /// Rest position; captured in Initialize and replaced by SetInitialPosition.
    /// </summary>
    private Vector3 _initialPosition;

    public float showDuration = 2f;
    public bool facingDown = true;
    public float positionOffset = 50.0f;

    #region Interface Methods
    void Start()
    {
      Localise();
    }

    protected override void Initialize() 
    {
			base.Initialize();

      CheckErrors();
      
      _initialPosition = this.transform.localPosition;
    }

    private void Localise()
    {
      // Keeps the shadow's extra height over the body, so a body of 100 with a shadow of 106
      // leaves the shadow 6 taller after resizing.
      float shadowOffset = shadow.transform.localScale.y - body.transform.localScale.y;
      // The vertical gap between label and body is used as padding, measured in the direction the
      // bubble faces.
      float padding = (label.transform.localPosition.y - body.transform.localPosition.y);

      if (!facingDown)
      {
        padding = body.transform.localPosition.y - label.transform.localPosition.y;
      }

      Bounds labelTextBounds = NGUIMath.CalculateRelativeWidgetBounds(label.transform);
      Vector3 bodyScale = body.transform.localScale;

      // Body height is the text height times the label scale plus padding above and below. For
      // example, 3 × 20 + 2 × 15 = 90, which gives a shadow of 96 in the example above.
      bodyScale.y = labelTextBounds.size.y * label.transform.localScale.y + padding * 2;

      body.transform.localScale = bodyScale;

      Vector3 shadowScale = shadow.transform.localScale;
      shadowScale.y = body.transform.localScale.y + shadowOffset;

      shadow.transform.localScale = shadowScale;
    }

    private bool CheckErrors()
    {
      bool error = false;

      if (label == null)
      {
        ZedLogger.LogWarning("No label is set for tutorial step.");
        error = true;
      }

      if (body == null)
      {
        ZedLogger.LogWarning("No body sprite is set for tutorial step.");
        error = true;
      }

      if (shadow == null)
      {
        ZedLogger.LogWarning("No shadow sprite is set for tutorial step.");
        error = true;
      }

      return error;
    }
    #endregion
    #region Public Methods
    public void SetInitialPosition()
    {
      // Drops z to 0 and then moves the rest point positionOffset up when the bubble faces down,
      // or down when it faces up.
      this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0f);
      _initialPosition = this.transform.localPosition;

      if (facingDown)
      {
        _initialPosition += Vector3.up * positionOffset;
      }
      else
      {
        _initialPosition -= Vector3.up * positionOffset;
      }
    }
    #endregion

    public override float Close()
    {
      // An already closed bubble returns 0 at once, so the auto-hide coroutine does nothing after
      // a manual close.
      if (GetCurrentState() == ViewState.Closed)
        return 0.0F;

      return base.Close();
    }
    
    #region View Methods
    protected override float PlayOpenAnimation()
    {
      ResetAnimation();

      iTween.Stop(this.gameObject);

      // iTween calls UpdateAlpha with values from 0 to 1 over the open time.
      iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f,
                                                  iTweenParameters.delay, openAnimationSettings.delay,
                                                  iTweenParameters.time, openAnimationSettings.duration,
                                                  iTweenParameters.easetype, openAnimationSettings.easing,
                                                  "onupdate", "UpdateAlpha"));

      iTween.MoveTo(this.gameObject, iTween.Hash(iTweenParameters.position, _initialPosition,
                                                 iTweenParameters.delay, openAnimationSettings.delay,
                                                 iTweenParameters.time, openAnimationSettings.duration,
                                                 iTweenParameters.easetype, openAnimationSettings.easing,
                                                 iTweenParameters.islocal, true));

      // The bubble stays up for the open time plus showDuration, for example 0.2 + 0.3 + 2 = 2.5
      // s, before it closes.
      HideAfterDelay(openAnimationSettings.delay + openAnimationSettings.duration + showDuration);

      return base.PlayOpenAnimation();
    }

    protected override float PlayCloseAnimation()
    {
      iTween.Stop(this.gameObject);

      // A facing-down bubble leaves 50 units upward and a facing-up bubble leaves 50 units
      // downward, continuing the direction it came in from.
      float yOffset = 50f;

      if (!facingDown)
      {
        yOffset *= -1.0f;
      }

      iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f,
                                                  iTweenParameters.delay, closeAnimationSettings.delay,
                                                  iTweenParameters.time, closeAnimationSettings.duration,
                                                  iTweenParameters.easetype, closeAnimationSettings.easing,
                                                  "onupdate", "UpdateAlpha"));

      iTween.MoveTo(this.gameObject, iTween.Hash(iTweenParameters.position, _initialPosition + Vector3.up * yOffset,
                                                 iTweenParameters.delay, closeAnimationSettings.delay,
                                                 iTweenParameters.time, closeAnimationSettings.duration,
                                                 iTweenParameters.easetype, closeAnimationSettings.easing,
                                                 iTweenParameters.islocal, true));
      return base.PlayCloseAnimation();
    }

    protected override void ResetAnimation()
    {
      UpdateAlpha(0f);

      if (facingDown)
      {
        // The start point is 50 units below rest when facing down and 50 above when facing up, so
        // opening slides it 50 units into place.
        this.transform.localPosition = _initialPosition + Vector3.down * 50;
      }
      else
      {
        this.transform.localPosition = _initialPosition - Vector3.down * 50;
      }
    }
		#endregion
    #region Private Methods
		private void UpdateAlpha(float alpha)
		{
      label.alpha = alpha;
      // The label fades fully, while the body, shadow and arrow reach only 70% opacity.
      body.alpha = alpha * 0.7f;
      shadow.alpha = alpha * 0.7f;
      arrow.alpha = alpha * 0.7f;
		}

    private void HideAfterDelay(float delay)
    {
      StartCoroutine(HideAfterDelayCoroutine(delay));
    }

    private IEnumerator HideAfterDelayCoroutine(float delay)
    {
      yield return new WaitForSeconds(delay);
      Close();
    }
    #endregion
  }
}
