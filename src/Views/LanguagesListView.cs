/*
 * Scrollable list of language buttons: CreateLanguageButton adds entries to a UITable, vertical
 * drags move a target position, and Update eases the table toward that target every frame. Clicks
 * come back through UIButtonMessage into ButtonClick, which raises ChangeLanguage with the
 * button's id. The lower scroll limit keeps room for an ad banner until ads are removed.
 */
using UnityEngine;

using OBTARO.Facemania.API;
using OBTARO.Facemania.Controllers;

namespace OBTARO.Facemania.Views
{
  public class LanguagesListView : OptionsView
  {
    public delegate void LanguagesListViewButtonClickDelegate(int id);

    public UITable buttonsTable;
    public LanguageButtonView buttonPrefab;

    private int _buttonsCounter;
    private bool _drag;

    private Transform _cachedTransform;

    private float _contentHeight;
    private float _screenHeight;
    /// <summary>
    /// Top scroll limit and starting position of the table.
    /// </summary>
    private const float _minScrollPosition = -150;

    private float _dragPosition = _minScrollPosition;
    private float _dragTargetPosition = _minScrollPosition;

    /// <summary>
    /// Extra scroll room at the bottom, set to 0 once ads are removed.
    /// </summary>
    private float _adsOffset = 120f;

    #region Events
    public event LanguagesListViewButtonClickDelegate ChangeLanguage;
    #endregion

    #region MonoBehaviour Methods
    void Start()
    {      
      _cachedTransform = this.buttonsTable.transform;
      _screenHeight = UIRoot.list[0].activeHeight;

      // Registering as NGUI's generic event handler lets this object receive OnPress and OnDrag
      // for input anywhere on screen, not just on its own collider.
      UICamera.genericEventHandler = this.gameObject;

      // Covers ads that were already removed before this view started; the event subscription
      // below handles later removal.
      if (PlayerDataController.Instance.AreAdsRemoved())
      {
        HandleRemoveAds();
      }
      APIManager.Instance.Ads.AdsDisabled += HandleRemoveAds;
    }

    void OnDestroy()
    {
      UICamera.genericEventHandler = null;
      APIManager.Instance.Ads.AdsDisabled -= HandleRemoveAds;
    }

    void Update()
    {
      // Moves 20% of the remaining gap each frame. For example, going from -150 toward -50 gives
      // -130, then -114, and so on.
      _dragPosition += (_dragTargetPosition - _dragPosition) * 0.2f;

      Vector3 pos = _cachedTransform.localPosition;
      pos.y = _dragPosition;
      _cachedTransform.localPosition = pos;

      // Content height is measured lazily and re-measured every frame while it is still 0, for
      // example before the table has laid out its children.
      if (_contentHeight == 0f)
      {
        _contentHeight = NGUIMath.CalculateRelativeWidgetBounds(_cachedTransform).size.y;
      }
    }
    #endregion
    #region Private Methods
    private void OnPress(bool isDown)
    {
      _drag = isDown;
    }

    private void OnDrag(Vector2 delta)
    {
      if (_drag && IsOpen())
      {
        UpdateDragPosition(delta.y);
      }
    }

    public void CreateLanguageButton(int id, string name)
    {
      LanguageButtonView languageButton = Instantiate(buttonPrefab) as LanguageButtonView;
      // The local scale is saved and restored because reparenting keeps the world scale, which
      // would change the button's local scale under the table.
      Vector3 scale = languageButton.transform.localScale;
      languageButton.transform.parent = buttonsTable.transform;
      languageButton.transform.localScale = scale;

      languageButton.SetLanguageInfo(id, name);
      // A zero-padded counter gives names like "01 Language Button", so names sort in creation
      // order up to 99 entries.
      languageButton.name = (++_buttonsCounter).ToString().PadLeft(2, '0') + " Language Button";

      UIButtonMessage btnMessage = languageButton.gameObject.AddComponent<UIButtonMessage>();
      btnMessage.functionName = "ButtonClick";
      btnMessage.target = this.gameObject;

      buttonsTable.Reposition();
    }
    #endregion
    #region Button Messages
    private void ButtonClick(GameObject button)
    {
      LanguageButtonView languageButton = button.GetComponent<LanguageButtonView>();
      if (languageButton != null)
      {
        if (ChangeLanguage != null)
        {
          ChangeLanguage(languageButton.GetLanguageID());
        }
      }
    }
    #endregion

    private void UpdateDragPosition(float delta)
    {
      // Lists shorter than the screen height plus the top limit do not scroll at all.
      if (_contentHeight < (_screenHeight + _minScrollPosition))
        return;

      _dragTargetPosition += delta;

      if (_dragTargetPosition < _minScrollPosition)
      {
        _dragTargetPosition = _minScrollPosition;
      }

      // Bottom limit: content 1200 and screen 800 with a 120 ad offset allow scrolling down to
      // 520.
      if (_dragTargetPosition > (_contentHeight - _screenHeight + _adsOffset))
      {
        _dragTargetPosition = _contentHeight - _screenHeight + _adsOffset;
      }
    }

    public override void Reset()
    {
      // Sends the list back to the top; OptionsView.Open calls Reset before each opening.
      _dragPosition = _dragTargetPosition = _minScrollPosition;
      base.Reset();
    }

    private void HandleRemoveAds()
    {
			_adsOffset = 0;
			// A zero delta does not move the list but re-clamps the target to the new, smaller
			// bottom limit.
			UpdateDragPosition(0);
			
    }
  }
}
