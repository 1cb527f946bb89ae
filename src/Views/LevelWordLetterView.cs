/*
 * One letter cell of the answer word. SetLetter shows a letter with a pop-in effect, switches
 * between a black and a white background, and enables the button only while the cell holds a
 * letter. Open and close scale the cell between 0.01 and 1, and a click raises ButtonClick unless
 * the letter was revealed by a hint. DisplayIncorrectWordMessage shakes the cell and flashes the
 * letter red.
 */
using System.Collections;
using UnityEngine;

using OBTARO.Facemania.Controllers;

using Tortavel.Localisation;

namespace OBTARO.Facemania.Views
{
  public class LevelWordLetterView : View
  {
    public UILabel label;
    public UIButton button;

    public GameObject explosionPrefab;
    public GameObject revealEffectPrefab;

    public AudioClip openSound;

    public UISprite backgroundBlack;
    public UISprite backgroundWhite;

    /// <summary>
    /// True when the current letter came from the reveal-letter hint; such cells ignore clicks.
    /// </summary>
    private bool _revealed = false;

    #region Events
    public event LevelWordLetterViewButtonClickEventHandler ButtonClick;
    #endregion

    protected override void Initialize()
    {
			base.Initialize();

      // Setup is skipped when the label is missing, so the cell keeps no click wiring.
      if (!CheckForErrors())
      {
        SwitchBackground(true);

        UIButtonMessage btnMessage = button.gameObject.AddComponent<UIButtonMessage>();
        btnMessage.target = this.gameObject;
        btnMessage.functionName = "OnButtonClick";

        // Starts as a blank space, which SetLetter treats as empty, and the cell starts blocked.
        label.text = " ";
        Block();
      }
    }

    private bool CheckForErrors()
    {
      bool error = false;

      if (label == null)
      {
        ZedLogger.LogWarning("Label is not set for level word letter view.");
        error = true;
      }

      return error;
    }

    public void SetLetter(string letter, bool revealLetterHintUsed)
    {
      // The comparison ignores case, so the effects and the background change run only when the
      // letter actually changes; setting the same letter again only re-applies the text and the
      // enabled state.
      if (!CompareLetters(letter, label.text))
      {
        _revealed = revealLetterHintUsed;
        if (revealLetterHintUsed)
        {
          CreateRevealEffect();
        }
        CreateClearEffect();

        if ((letter != string.Empty) &&
            (letter != " "))
        {
          // A revealed letter gets the white background and a typed letter gets the black one.
          // Clearing a cell to empty or space leaves the background as it was.
          SwitchBackground(!revealLetterHintUsed);
        }
      }

      label.text = letter.ToUpper();

      UIButton btn = this.gameObject.GetComponentInChildren<UIButton>();
      if (btn != null)
      {
        // Both "" and " " count as empty and disable the button.
        if ((letter == string.Empty) ||
            (letter == " "))
        {
          Block();
        }
        else
        {
          Unblock();
        }
      }
    }

    public void DisplayIncorrectWordMessage()
    {
      // Running tweens are stopped and scale is reset so the shake starts from full size even
      // during the pop-in effect.
      iTween.Stop(this.gameObject);

      this.transform.localScale = Vector3.one;
      float time = 0.5f;
      Shake(time);

      StartCoroutine(ChangeLetterColorToRedForTime(time));
    }

    public void Block()
    {
      UIButton btn = this.gameObject.GetComponentInChildren<UIButton>();
      if (btn != null)
      {
        btn.isEnabled = false;
      }
    }

    public void Unblock()
    {
			UIButton btn = this.gameObject.GetComponentInChildren<UIButton>();
			if (btn != null)
			{
				btn.isEnabled = true;
			}
    }

		protected override float PlayOpenAnimation()
		{
			// The returned time is delay plus duration, for example 0.1 + 0.3 = 0.4 s.
			float tweenDuration = openAnimationSettings.delay + openAnimationSettings.duration;

			iTween.Stop(this.gameObject);
			iTween.ScaleTo(this.gameObject, iTween.Hash(iTweenParameters.scale, Vector3.one,
			                                            iTweenParameters.time, openAnimationSettings.duration,
			                                            iTweenParameters.delay, openAnimationSettings.delay,
			                                            iTweenParameters.easetype, openAnimationSettings.easing,
			                                            iTweenParameters.islocal, true));
			if (openSound != null)
			{
				PlaySoundWithDelay(openSound, openAnimationSettings.delay);
			}

			return tweenDuration;
		}

		protected override float PlayCloseAnimation()
		{
			float tweenDuration = closeAnimationSettings.delay + closeAnimationSettings.duration;

			iTween.Stop(this.gameObject);
      // Scale is forced to 1 first so every close shrinks from full size to 0.01, even if a pop-in
      // was still running.
      this.transform.localScale = Vector3.one;
			iTween.ScaleTo(this.gameObject, iTween.Hash(iTweenParameters.scale, Vector3.one * 0.01f,
			                                            iTweenParameters.time, closeAnimationSettings.duration,
			                                            iTweenParameters.delay, closeAnimationSettings.delay,
			                                            iTweenParameters.easetype, closeAnimationSettings.easing,
			                                            iTweenParameters.islocal, true));

			return tweenDuration;
		}

		protected override void ResetAnimation()
		{
			// Opening grows the cell from this near-zero scale up to 1.
			this.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		}

    private void CreateRevealEffect()
    {
      if (revealEffectPrefab != null)
      {
        GameObject revealEffect = Instantiate(revealEffectPrefab) as GameObject;
        // Effects are parented to the cell's parent at the cell's world position, so the cell's
        // own scale tweens do not affect them.
        revealEffect.transform.parent = this.transform.parent;
        revealEffect.transform.position = this.transform.position;
      }
    }

    private void CreateExplosion()
    {
      if (explosionPrefab != null)
      {
        GameObject explosion = Instantiate(explosionPrefab) as GameObject;
        explosion.transform.parent = this.transform.parent;
        explosion.transform.position = this.transform.position;
      }
    }

    private IEnumerator ChangeLetterColorToRedForTime(float duration)
    {
      // Dark red for the given time, then back to white.
      label.color = new Color(0.7f, 0f, 0f, 1f);
      yield return new WaitForSeconds(duration);
      label.color = new Color(1f, 1f, 1f, 1f);
    }

    private void CreateClearEffect()
    {
      // The cell jumps to half size and springs back to full size over 1.2 s with an elastic ease.
      this.transform.localScale = Vector3.one * 0.5f;

      iTween.Stop(this.gameObject);
      iTween.ScaleTo(this.gameObject, iTween.Hash(iTweenParameters.scale, Vector3.one,
                                                  iTweenParameters.islocal, true,
                                                  iTweenParameters.time, 1.2f,
                                                  iTweenParameters.delay, 0.01f,
                                                  iTweenParameters.easetype, iTween.EaseType.easeOutElastic));
    }

    private void OnButtonClick(GameObject button)
    {
      // Revealed letters neither explode nor raise ButtonClick.
      if (_revealed)
        return;

      CreateExplosion();

      if (ButtonClick != null)
      {
        ButtonClick(this);
      }
    }

    private bool CompareLetters(string letterA, string letterB)
    {
      return letterA.ToLower() == letterB.ToLower();
    }

    private void SwitchBackground(bool black)
    {
      NGUITools.SetActive(backgroundBlack.gameObject, black);
      NGUITools.SetActive(backgroundWhite.gameObject, !black);
    }
  }
}
