/*
 * Hint button that knows its HintType. It opens without moving and, when closed, disables its
 * button and slides half a screen width sideways. After the close finishes, it deactivates its own
 * GameObject. It can also broadcast its on-screen position for a tutorial step.
 */
using OBTARO.Facemania.Events;
using UnityEngine;
using Tortavel.Utils.UserInterface;

namespace OBTARO.Facemania.Views
{
	public class LevelHintButtonView :  View
	{
		
		public enum CloseDirection
		{
			Left,
			Right
		}
		
		public CloseDirection closeDirection;
		public HintType hintType;
		
		public LevelHintButtonIconView icon;
		
		public bool attachTutorialPopupToThisButton = false;
		
		/// <summary>
		/// Disables the child UIButton before the close animation starts, so the button cannot be
		/// pressed while it slides out.
		/// </summary>
		public override float Close()
		{
			UIButton button = base.GetComponentInChildren<UIButton>();
			if(button != null)
			{
				button.isEnabled = false;
			}
			return base.Close();
		}
		
		/// <summary>
		/// Only stops running tweens; the returned delay plus duration still lets callers wait as
		/// if an open animation had played.
		/// </summary>
		protected override float PlayOpenAnimation ()
		{
			float delay = this.openAnimationSettings.delay + this.openAnimationSettings.duration;
			
			iTween.Stop(base.gameObject);

			return delay;
		}
		
		protected override float PlayCloseAnimation ()
		{
			float delay = this.closeAnimationSettings.delay + this.closeAnimationSettings.duration;
			
			float direction;
			switch(this.closeDirection)
			{
			// Left gives +1, and Vector3.left times +1 moves toward negative x. With a screen
			// width of 640, that is a 320-unit shift left; Right or any other value moves 320
			// units right.
			case CloseDirection.Left:
				direction = 1;
				break;
			case CloseDirection.Right:
			default:
				direction = -1;
				break;
			}
			
			iTween.Stop(base.gameObject);
			iTween.MoveTo(base.gameObject, iTween.Hash(
				iTweenParameters.position, base.transform.localPosition + Vector3.left * (ResolutionSwitch.screenSize.width * 0.5f) * direction,
				iTweenParameters.time, this.closeAnimationSettings.duration,
				iTweenParameters.delay, this.closeAnimationSettings.delay,
				iTweenParameters.easetype, this.closeAnimationSettings.easing,
				iTweenParameters.islocal, true
				));

			return delay;
		}
		
		protected override void ResetAnimation ()
		{
			//This is left blank intentionally
		}
		
		/// <summary>
		/// Deactivates the GameObject once the base view marks it closed, so a closed hint button
		/// is hidden entirely.
		/// </summary>
		protected override void MarkAsClosed ()
		{
			base.MarkAsClosed ();
			NGUITools.SetActive(base.gameObject, false);
		}
		
		public HintType GetHintType()
		{
			return this.hintType;
		}
		
		public void ShakeIcon()
		{
			if(icon != null)
			{
				icon.Shake(1f);
			}
		}
		
		/// <summary>
		/// Only a button with the flag set sends tutorial step 3, at the world-space centre of its
		/// widget bounds.
		/// </summary>
		public void BroadcastTutorialPositionMessage()
		{
			if(attachTutorialPopupToThisButton)
			{
				Messenger.Broadcast<int, Vector3>(EventsList.positionTutorialStep, 3, NGUIMath.CalculateAbsoluteWidgetBounds(transform).center);
			}
		}
		
	}
}
