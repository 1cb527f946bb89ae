/*
 * Animates a View in and out by moving its local position with iTween. It enters from one screen
 * width or height away and stops at the position captured at initialization. It leaves either back
 * the way it came or onward to the opposite side, with animationDirection and the screen size
 * choosing the offset.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
    public class SlidingView : View
    {
        public enum AnimationDirection
        {
            Top,
            Left,
            Right,
            Bottom
        };

        public AnimationDirection animationDirection;

        /// <summary>
        /// When true, closing returns to the start side; when false, the view exits on the opposite
        /// side.
        /// </summary>
        public bool revertAnimation;

        private Vector3 initialPosition;

        protected override void Initialize()
        {
            initialPosition = transform.localPosition;

            base.Initialize();
        }

        protected override float PlayOpenAnimation()
        {
            float animationDuration = openAnimationSettings.delay + openAnimationSettings.duration;

            // Cancels any running move so an open and a close never overlap.
            iTween.Stop(gameObject);
            iTween.MoveTo(gameObject, iTween.Hash(
                iTweenParameters.position, GetOpenPosition(),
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
            iTween.MoveTo(gameObject, iTween.Hash(
                iTweenParameters.position, GetClosePosition(),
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
            transform.localPosition = GetStartPosition();
        }

        private Vector3 GetStartPosition()
        {
            return GetDirectionVector(1);
        }

        private Vector3 GetOpenPosition()
        {
            return initialPosition;
        }

        private Vector3 GetClosePosition()
        {
            // With direction Left, screen width 1024 and initial (0,0,0), the view starts at
            // (1024,0,0) and opens to (0,0,0); it closes to (1024,0,0) when reverted, or to
            // (-1024,0,0) otherwise.
            if (revertAnimation)
            {
                return GetStartPosition();
            }
            else
            {
                return GetDirectionVector(-1);
            }
        }

        /// <summary>
        /// Direction 1 gives the start offset and -1 the mirror offset past the initial position;
        /// each case moves the view toward the named side, so Left starts to the right and Top
        /// starts below.
        /// </summary>
        private Vector3 GetDirectionVector(int direction)
        {
            switch (animationDirection)
            {
                case AnimationDirection.Left:
                    return initialPosition + direction * Vector3.right * GetScreenWidth();
                case AnimationDirection.Right:
                    return initialPosition + direction * Vector3.left * GetScreenWidth();
                case AnimationDirection.Top:
                    return initialPosition + direction * Vector3.down * GetScreenHeight();
                case AnimationDirection.Bottom:
                    return initialPosition + direction * Vector3.up * GetScreenHeight();
                // Any value outside the four enum members yields the absolute origin, not an
                // offset from initialPosition.
                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Virtual, so subclasses can slide by a distance other than the full screen size.
        /// </summary>
        protected virtual float GetScreenWidth()
        {
            return Tortavel.Utils.UserInterface.ResolutionSwitch.screenSize.width;
        }

        protected virtual float GetScreenHeight()
        {
            return Tortavel.Utils.UserInterface.ResolutionSwitch.screenSize.height;
        }
    }
}
