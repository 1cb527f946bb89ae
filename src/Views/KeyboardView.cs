/*
 * Builds and animates a keyboard of letter keys and reports presses by letter ID.
 * CreateButtonForLetter spawns each key and routes its button message back to KeyPressed, which
 * raises KeyPress. Use and Restore calls are forwarded to every key with a matching ID. Opening
 * staggers the keys' own open animations, and closing slides the whole keyboard down.
 */
using UnityEngine;
using System.Collections.Generic;
using Tortavel.Utils.UserInterface;

namespace OBTARO.Facemania.Views
{
	public class KeyboardView : View
	{
		public KeyboardButtonView keyboardButtonViewPrefab;
		public event KeyboardKeyPressEventHandler KeyPress;
		
		private List<KeyboardButtonView> _buttons;
		
		protected override void Initialize ()
		{
			base.Initialize ();
			
			if(!CheckForErrors())
			{
				_buttons = new List<KeyboardButtonView>();
			}
		}
		
		protected override void OnStart()
		{
			base.OnStart();
			
			UIAdvancedGrid grid = GetComponent<UIAdvancedGrid>();
			// The full row width of the grid, e.g. cellWidth 60 times maxPerLine 8 = 480, is
			// passed to ResolutionSwitch.AdjustScale to set the keyboard's uniform scale.
			float gridWidth = grid.cellWidth * grid.maxPerLine;
			transform.localScale = Vector3.one * ResolutionSwitch.AdjustScale(gridWidth);
		}
		
		private bool CheckForErrors()
		{
			bool hasError = false;
			
			if(keyboardButtonViewPrefab == null)
			{
				ZedLogger.LogWarning("Keyboard button view prefab is not set for keyboard view.");
				hasError = true;
			}
			
			return hasError;
		}
		
		// PLAY ANIMATIONS
		
		protected override float PlayOpenAnimation()
		{
			float appearanceTime = openAnimationSettings.delay + openAnimationSettings.duration;
			
			int i = 0;
			foreach(KeyboardButtonView button in _buttons)
			{
				// Each key starts 0.05 s after the previous one, so with a keyboard delay of 0.2
				// the tenth key (i = 9) starts at 0.65; the returned time does not include this
				// stagger.
				button.openAnimationSettings.delay = openAnimationSettings.delay + 0.05f * i;
				button.Open();
				++i;
			}
			
			// tutorial position update
			if(_buttons.Count > 0)
				Messenger.Broadcast(OBTARO.Facemania.Events.EventsList.positionTutorialStep, 1, NGUIMath.CalculateAbsoluteWidgetBounds(_buttons[0].transform).center);
			
			return appearanceTime;
		}
		
		protected override float PlayCloseAnimation()
		{
			float disappearanceTime = closeAnimationSettings.delay + closeAnimationSettings.duration;
			
			iTween.Stop(gameObject);
			// Slides to local (0, -200, 0), and ResetAnimation puts the keyboard back at the local
			// origin.
			iTween.MoveTo(gameObject, iTween.Hash(
				iTweenParameters.position, Vector3.down * 200f,
				iTweenParameters.time, closeAnimationSettings.duration,
				iTweenParameters.delay, closeAnimationSettings.delay,
				iTweenParameters.easetype, iTween.EaseType.easeOutExpo,
				iTweenParameters.islocal, true));
			
			return disappearanceTime;
		}
		
		protected override void ResetAnimation ()
		{
			transform.localPosition = Vector3.zero;
		}
		
		public void CreateButtonForLetter(int letterID, string letter)
		{
			KeyboardButtonView button = Instantiate(keyboardButtonViewPrefab) as KeyboardButtonView;
			button.transform.parent = transform;
			button.transform.localScale = Vector3.one;
			button.SetLetter(letterID, letter);
			button.Reset();
			
			// If a key has no UIButtonMessage, one is added on its UIButton child, so every key
			// calls KeyPressed by name on this object.
			UIButtonMessage buttonMessage = button.GetComponentInChildren<UIButtonMessage>();
			if(buttonMessage == null)
			{
				UIButton child = button.GetComponentInChildren<UIButton>();
				buttonMessage = child.gameObject.AddComponent<UIButtonMessage>();
			}
			
			if(buttonMessage != null)
			{
				buttonMessage.target = gameObject;
				buttonMessage.functionName = "KeyPressed";
			}
			
			_buttons.Add(button);
		}
		
		public void RestoreButtonWihtLetterID(int letterID)
		{
			// Every key with this ID is affected, so keys that share a letter ID are restored
			// together.
			foreach(KeyboardButtonView button in _buttons)
			{
				if(button.GetLetterID() == letterID)
				{
					button.Restore();
				}
			}
		}
		
		public void UseButtonWithLetterID(int letterID, bool revealLetterHintUsed, bool removeLetterHintUsed)
		{
			foreach(KeyboardButtonView button in _buttons)
			{
				if(button.GetLetterID() == letterID)
				{
					button.Use(revealLetterHintUsed, removeLetterHintUsed);
				}
			}
		}
		
		// CALLBACKS
		
		private void KeyPressed(GameObject target)
		{
			// The target is the object that carries the button message, so the KeyboardButtonView
			// must sit on its direct parent, or no KeyPress is raised.
			KeyboardButtonView button = target.transform.parent.GetComponent<KeyboardButtonView>();
			if(button != null && KeyPress != null)
				KeyPress(button.GetLetterID());
		}
	}
}
