/*
 * Drives one keyboard key that holds a letter ID and an uppercase label and animates by scale
 * between 0.01 and full size. Use disables the key's button, spawns an optional effect and shrinks
 * the key, while Restore re-enables and regrows it. The open and close animations do the same with
 * the base View's settings and return their total time.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views
{
	public class KeyboardButtonView : View
	{
		public ViewAnimationSettings useAnimationSettings;
		public ViewAnimationSettings restoreAnimationSettings;
		public UILabel label;
		public GameObject removeEffectPrefab;
		
		private int _letterId;
		
		public void SetLetter(int letterID, string letter)
		{
			_letterId = letterID;
			label.text = letter.ToUpper();
		}
		
		public int GetLetterID()
		{
			return _letterId;
		}
		
		public void Use(bool revealLetterHintUsed, bool removeLetterHintUsed)
		{
			if (revealLetterHintUsed)
			{
				CreateRemoveEffect();
			}
			else if(removeLetterHintUsed)
			{
				CreateRemoveEffect();
			}
			else
			{
				CreateRemoveEffect();
			}
			
			UIButton button = gameObject.GetComponentInChildren<UIButton>();
			if(button != null)
			{
				button.isEnabled = false;
			}
			
			// Stopping first keeps a running scale tween, such as the open animation, from
			// fighting this one.
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash(
				iTweenParameters.scale, Vector3.one * 0.01f,
				iTweenParameters.time, useAnimationSettings.duration,
				iTweenParameters.delay, useAnimationSettings.delay,
				iTweenParameters.easetype, useAnimationSettings.easing,
				iTweenParameters.islocal, true));
		}
		
		public void Restore()
		{
			UIButton button = gameObject.GetComponentInChildren<UIButton>();
			if(button != null)
			{
				button.isEnabled = true;
			}
			
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash(
				iTweenParameters.scale, Vector3.one,
				iTweenParameters.time, restoreAnimationSettings.duration,
				iTweenParameters.delay, restoreAnimationSettings.delay,
				iTweenParameters.easetype, restoreAnimationSettings.easing,
				iTweenParameters.islocal, true));
		}
		
		
		// Private
		protected override float PlayOpenAnimation ()
		{
			// Returns delay plus duration; e.g. 0.1 + 0.3 gives 0.4 seconds until the key reaches
			// full size.
			float appearanceTime = openAnimationSettings.delay + openAnimationSettings.duration;
			
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash(
				iTweenParameters.scale, Vector3.one,
				iTweenParameters.time, openAnimationSettings.duration,
				iTweenParameters.delay, openAnimationSettings.delay,
				iTweenParameters.easetype, openAnimationSettings.easing,
				iTweenParameters.islocal, true));
			
			return appearanceTime;
		}
		
		protected override float PlayCloseAnimation ()
		{
			float disappearanceTime = closeAnimationSettings.delay + closeAnimationSettings.duration;
			
			iTween.Stop(gameObject);
			iTween.ScaleTo(gameObject, iTween.Hash(
				iTweenParameters.scale, Vector3.one * 0.01f,
				iTweenParameters.time, closeAnimationSettings.duration,
				iTweenParameters.delay, closeAnimationSettings.delay,
				iTweenParameters.easetype, closeAnimationSettings.easing,
				iTweenParameters.islocal, true));
			
			return disappearanceTime;
		}
		
		protected override void ResetAnimation ()
		{
			// The key starts at 0.01, the same size that Use and the close animation shrink it to,
			// so the open animation grows it from almost nothing.
			transform.localScale = Vector3.one * 0.01f;
		}
		
		private void CreateRemoveEffect()
		{
			if(removeEffectPrefab != null)
			{
				GameObject effect = Instantiate(removeEffectPrefab) as GameObject;
				// The effect is parented to the key's parent rather than the key, so the key's own
				// scale tween does not shrink it, and it stays at the key's world position.
				effect.transform.parent = transform.parent;
				effect.transform.position = transform.position;
			}
		}
	}
}
