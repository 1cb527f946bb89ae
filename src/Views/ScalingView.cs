/*
 * Animates a View opening by scaling it up from a uniform 0.01 to the scale it had at
 * initialization, and closing by scaling it back down, using iTween local scale tweens.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class ScalingView : View
    {
        private Vector3 initialScale;

        protected override void Initialize()
        {
            // Captured once, as the scale the open animation returns to.
            initialScale = transform.localScale;

            base.Initialize();
        }

        protected override float PlayOpenAnimation()
        {
            // Returned so callers know when the tween ends; a delay of 0.2 and a duration of 0.5
            // give 0.7.
            float animationDuration = openAnimationSettings.delay + openAnimationSettings.duration;

            // Stopping any running tween first keeps an interrupted open or close from fighting
            // the new one.
            iTween.Stop(gameObject);
            iTween.ScaleTo(gameObject, iTween.Hash(
                iTweenParameters.scale, GetOpenScale(),
                iTweenParameters.delay, openAnimationSettings.delay,
                iTweenParameters.time, openAnimationSettings.duration,
                iTweenParameters.easetype, openAnimationSettings.easing,
                iTweenParameters.islocal, true
            ));

            base.PlayOpenAnimation();

            return animationDuration;
        }

        protected override float PlayCloseAnimation()
        {
            float animationDuration = closeAnimationSettings.delay + closeAnimationSettings.duration;

            iTween.Stop(gameObject);
            iTween.ScaleTo(gameObject, iTween.Hash(
                iTweenParameters.scale, GetCloseScale(),
                iTweenParameters.delay, closeAnimationSettings.delay,
                iTweenParameters.time, closeAnimationSettings.duration,
                iTweenParameters.easetype, closeAnimationSettings.easing,
                iTweenParameters.islocal, true
            ));

            base.PlayCloseAnimation();

            return animationDuration;
        }

        protected override void ResetAnimation()
        {
            // Snaps straight to the tiny start scale without tweening, which is the same scale the
            // close animation ends on.
            transform.localScale = GetStartScale();
        }

        private Vector3 GetStartScale()
        {
            return (Vector3.one * 0.01f);
        }

        private Vector3 GetOpenScale()
        {
            return initialScale;
        }

        private Vector3 GetCloseScale()
        {
            return GetStartScale();
        }
    }
}
