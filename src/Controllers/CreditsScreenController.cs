/*
 * Scrolls a credits strip upward and lets the player drag it by hand. Initialize hides the small
 * banner, places and scales the strip, and turns autoscroll on. On each UpdateState the strip
 * either moves at speed units per second or eases toward a target shifted by drag deltas from
 * TouchControls. It wraps between a lower limit and an upper limit.
 */
#region

using OBTARO.Facemania;
using OBTARO.Facemania.API;
using Tortavel.Utils.UserInterface;
using UnityEngine;

#endregion

namespace OBTARO.Facemania.Controllers
{
  public class CreditsScreenController : ScreenController
  {
    #region Inspector

    public Transform creditsStrip;
    public TouchControls touchControls;
    public float speed = 10f;

    #endregion

    #region Private fields

    private bool _autoscroll;
    private float _scrollDelta;
    private float _targetPosition;

    /// <summary>
    /// Distance below the lower screen edge, in ScreenHeight units, that marks the lower wrap
    /// point.
    /// </summary>
    private float _offset = 100f;

    #endregion

    #region Base methods

    protected override void Initialize()
    {
      SimpleSingleton<APIManager>.Instance.Ads.HideSmallBanner();

      Vector3 pos = creditsStrip.localPosition;
      // Example: with ScreenHeight 960 the strip starts at -(480 + 100) + 720 = 140, three
      // quarters of a screen above the lower wrap point.
      _targetPosition = pos.y = -(ScreenHeight*0.5f + _offset) + ScreenHeight*0.75f;
      creditsStrip.localPosition = pos;

      float coeff = ResolutionSwitch.AdjustScale(640);
      creditsStrip.localScale = Vector3.one*coeff;

      _autoscroll = true;

      base.Initialize();
    }

    protected override bool CheckSettings()
    {
      return true;
    }

    protected override void UpdateState()
    {
      base.UpdateState();

      Vector3 pos = creditsStrip.localPosition;

      if (_autoscroll)
      {
        // Autoscroll keeps _targetPosition equal to the position, so switching to dragging starts
        // from where the strip is instead of jumping.
        _targetPosition = pos.y = pos.y + speed*Time.deltaTime;
      }
      else
      {
        // While dragging, the target moves by the latest delta and the strip covers 10% of the
        // remaining gap each frame; the delta is cleared so each drag event is applied only once.
        _targetPosition += _scrollDelta;
        pos.y += ((_targetPosition - pos.y)*0.1f);
        _scrollDelta = 0f;
      }

      // Above half a screen plus the strip's height, the strip wraps to the lower limit; below the
      // lower limit, it wraps to that top value. The target is reset with it so easing does not
      // pull it back.
      if (pos.y > ScreenHeight*0.5f + NGUIMath.CalculateRelativeWidgetBounds(creditsStrip).size.y)
      {
        _targetPosition = pos.y = -(ScreenHeight*0.5f + _offset);
      }
      else if (pos.y < -(ScreenHeight*0.5f + _offset))
      {
        _targetPosition = pos.y = ScreenHeight*0.5f + NGUIMath.CalculateRelativeWidgetBounds(creditsStrip).size.y;
      }

      creditsStrip.localPosition = pos;
    }

    /// <summary>
    /// Screen height in pixels divided by ResolutionSwitch.ResolutionScale.
    /// </summary>
    private float ScreenHeight
    {
      get { return Screen.height/ResolutionSwitch.ResolutionScale; }
    }

    private void BackButtonClick()
    {
      SimpleSingleton<ScenesManager>.Instance.ShowOptionsScene();
    }

    protected override void CreateEventListeners()
    {
      if (touchControls != null)
      {
        touchControls.dragStart += OnManualScrollStart;
        touchControls.dragStop += OnManualScrollStop;
        touchControls.drag += OnManualScrollUpdate;
      }
    }

    protected override void RemoveEventListeners()
    {
      if (touchControls != null)
      {
        touchControls.dragStart -= OnManualScrollStart;
        touchControls.dragStop -= OnManualScrollStop;
        touchControls.drag -= OnManualScrollUpdate;
      }
    }

    #endregion
    #region Event callbacks

    private void OnManualScrollStart()
    {
      _autoscroll = false;
    }

    private void OnManualScrollStop()
    {
      _autoscroll = true;
    }

    /// <summary>
    /// Only the vertical drag component arrives here; it is stored until the next UpdateState
    /// applies it.
    /// </summary>
    private void OnManualScrollUpdate(float delta)
    {
      _scrollDelta = delta;
    }

    #endregion
  }
}
