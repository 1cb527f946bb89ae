/*
 * Dims the screen behind popups. Opening fades the sprite to half alpha and turns its box collider
 * on; closing fades it to zero and turns the collider off. Unlike the base view, it plays no open
 * or close sound.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class PopupBackgroundView : View
    {
		protected override float PlayOpenAnimation ()
		{
			// View.Open waits this sum before marking the view opened. For example, a delay of 0
			// and a duration of 1 gives 1 second.
			float animationDurationSum = openAnimationSettings.delay + openAnimationSettings.duration;
			TweenAlpha alphaTween = TweenAlpha.Begin (gameObject, openAnimationSettings.duration, 0.5f);
			alphaTween.delay = openAnimationSettings.delay;
			EnableCollider (true);

			return animationDurationSum;
		}

		protected override float PlayCloseAnimation ()
		{
			float animationDurationSum = closeAnimationSettings.delay + closeAnimationSettings.duration;
			TweenAlpha alphaTween = TweenAlpha.Begin (gameObject, closeAnimationSettings.duration, 0);
			alphaTween.delay = closeAnimationSettings.delay;
			EnableCollider (false);

			return animationDurationSum;
		}

		protected override void ResetAnimation ()
		{
			// Jumps straight to fully transparent with the collider off, without running a tween.
			UISprite sprite = GetComponent<UISprite> ();

			if (sprite != null) {
				sprite.alpha = 0;
			}

			EnableCollider (false);
		}

		private void EnableCollider(bool enable)
		{
			BoxCollider collider = GetComponent<BoxCollider> ();

			if (collider != null) {
				collider.enabled = enable;
			}
		}
    }
}
