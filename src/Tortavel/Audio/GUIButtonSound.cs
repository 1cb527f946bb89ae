/*
 * Plays the button's audioClip through AudioManager.Instance whenever the UI event matches the
 * trigger selected for the button.
 */
using UnityEngine;

namespace Tortavel.Audio {
	public class GUIButtonSound : UIButtonSound {

		void OnHover (bool isOver) { 
			if (enabled) { 
				// Entering the button plays only for OnMouseOver, and leaving it plays only for
				// OnMouseOut.
				if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) {
					AudioManager.Instance.PlaySound(audioClip);
				}
			}
		}

		void OnPress (bool isPressed) { 
			if (enabled) { 
				// Pressing down matches OnPress, and releasing matches OnRelease.
				if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) {
					AudioManager.Instance.PlaySound(audioClip);
				}
			}
		}

		void OnClick () {
			if (enabled && trigger == Trigger.OnClick) {
				AudioManager.Instance.PlaySound(audioClip);
			}
		}
	}
}
