using System;
using System.Collections;
using UnityEngine;
using Tortavel.Audio;
using Tortavel.Localisation;

namespace OBTARO.Facemania.Views
{
	public delegate void ViewOpeningEventHandler(View view);
	public delegate void ViewClosingEventHandler(View view);
	public delegate void ViewOpenedEventHandler(View view);
	public delegate void ViewClosedEventHandler(View view);

	/// <summary>
	/// Defines the base class for all views in the game.
	/// </summary>
	public class View : MonoBehaviour
	{
		public ViewAnimationSettings openAnimationSettings;
		public ViewAnimationSettings closeAnimationSettings;
		public View[] childrenViews;

		/// <summary>
		/// The cycle is Closed, Opening, Opened, Closing, Closed. Opened and Closed are set by
		/// coroutines after the animation time. WaitForSeconds uses scaled time, so these never
		/// arrive while Time.timeScale is 0.
		/// </summary>
		public enum ViewState
		{
			Closing,
			Closed,
			Opening,
			Opened
		}

		public ViewState stateOnStart = ViewState.Opened;
		/// <summary>
		/// Until Initialize runs, this holds the enum default, Closing.
		/// </summary>
		private ViewState _state;

		/// <summary>
		/// Occures when view is about to open.
		/// </summary>
		public event ViewOpeningEventHandler Opening;
		
		/// <summary>
		/// Occures when view is about to close.
		/// </summary>
		public event ViewClosingEventHandler Closing;

		/// <summary>
		/// Occures when view is opened.
		/// </summary>
		public event ViewOpenedEventHandler Opened;

		/// <summary>
		/// Occures when view is closed.
		/// </summary>
		public event ViewClosedEventHandler Closed;

		private bool _disabled;
		private bool _autoClose;
		private float _autoCloseDelay;

		/// <summary>
		/// Public monobehaviour Awake().
		/// </summary>
		private void Awake()
		{
			Initialize();
		}

		/// <summary>
		/// Public monobehaviour Start();
		/// </summary>
		private void Start()
		{
			OnStart ();
		}

		/// <summary>
		/// Any startup preparation for this view should go here. 
		/// Localization and LocalisationChanged event listeners for example should go here.
		/// </summary>
		protected virtual void Initialize()
		{
			// Subclasses overriding Initialize must call the base, or stateOnStart is never
			// applied.
			_state = stateOnStart;
		}

		protected virtual void OnStart()
		{}

		/// <summary>
		/// Opens the view and returns time needed for everything to open.
		/// </summary>
		public virtual float Open()
		{
			if (_disabled) {
				return 0;
			}
			
			// A view that is still Opening gets reopened: its animation and timer restart. Pending
			// delayed sounds, auto-close and state markers are cancelled.
			if (_state == ViewState.Opened) {
				return 0;
			}
			
			// Stop all coroutines. This way if this view
			// was closing and we request open, we dont
			// mistakenly close it.
			StopAllCoroutines();
			
			// Play the animation...
			float animationDurationSum = PlayOpenAnimation();
			
			// Open all child views.
			float temporaryTime;
			// The returned time is the longest of this view and its children: own 1.0 s and a
			// child at 1.5 s give 1.5 s. childrenViews must not be null.
			View[] childViews = GetChildViews();
			foreach (View childView in childViews) {
				temporaryTime = childView.Open();
				
				if (temporaryTime > animationDurationSum) {
					animationDurationSum = temporaryTime;
				}
			}
			
			// Update the internal state to 'Opening'.
			_state = ViewState.Opening;
			
			// Call onOpening event.
			if (Opening != null) {
				// Fires after the children have started and the state reads Opening.
				Opening(this);
			}
			
			// Mark this view as open after the animation
			// is complete.
			StartCoroutine(MarkAsOpenedWithDelay(animationDurationSum));
			
			return animationDurationSum;
		}

		/// <summary>
		/// Closes the view and returns time needed for everything to close.
		/// </summary>
		public virtual float Close()
		{
			if (_disabled) {
				return 0;
			}
			
			// As with Open, a view that is still Closing restarts its close animation and timer.
			if (_state == ViewState.Closed) {
				return 0;
			}
			
			// Stop all coroutines. This way if this view
			// was closing and we request open, we dont
			// mistakenly close it.
			StopAllCoroutines();
			
			// Play the animation...
			float animationDurationSum = PlayCloseAnimation();
			
			// Close all child views.
			float temporaryTime;
			View[] childViews = GetChildViews();
			foreach (View childView in childViews) {
				temporaryTime = childView.Close();
				
				if (temporaryTime > animationDurationSum) {
					animationDurationSum = temporaryTime;
				}
			}
			
			// Update the internal state to 'Closing'.
			_state = ViewState.Closing;
			
			// Call onClosing event.
			if (Closing != null) {
				Closing(this);
			}
			
			// Mark this view as closed after the animation
			// is complete.
			StartCoroutine(MarkAsClosedWithDelay(animationDurationSum));
			
			return animationDurationSum;
		}

		/// <summary>
		/// Reset this view so that opening/closing animations are
		/// essentially skipped. This doesn't reset child views.
		/// </summary>
		public virtual void Reset()
		{
			// Skips the animations: ResetAnimation snaps the visuals, then MarkAsClosed fires
			// Closed immediately. Child views keep their state.
			if (_disabled) {
				return;
			}
			
			StopAllCoroutines();
			
			ResetAnimation();
			MarkAsClosed();
		}

		/// <summary>
		/// Disables the view. Usually used when removing certain views from the game.
		/// </summary>
		public virtual void Disable()
		{
			// No code clears _disabled, so Open, Close and Reset stay no-ops returning 0 from now
			// on.
			_disabled = true;
			NGUITools.SetActive (gameObject, false);
		}

		public void Shake(float duration)
		{
			if (duration > 0) {
				// Tweens from 0 to 1. iTween calls OnShakeUpdate by this name, so renaming that
				// method breaks the shake.
				iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, 
				                                         	iTweenParameters.time, duration, 
				                                         	"onupdate", "OnShakeUpdate"));
			}
		}

		public void AutoClose(float delay)
		{
			// Stays set for good: every later MarkAsOpened schedules a close after this delay.
			_autoClose = true;
			_autoCloseDelay = delay;
		}

		protected virtual void MarkAsOpened()
		{
			_state = ViewState.Opened;
			
			// Call onOpened event.
			if (Opened != null) {
				Opened(this);
			}

			// The auto-close timer starts only once opening has finished, not when Open is called.
			if (_autoClose) {
				StartCoroutine(CloseAutomaticallyWithDelay(_autoCloseDelay));
			}
		}

		protected virtual void MarkAsClosed()
		{
			_state = ViewState.Closed;
			
			// Call onClosed event.
			if (Closed != null) {
				Closed(this);
			}
		}

		private IEnumerator MarkAsOpenedWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			MarkAsOpened();
		}

		private IEnumerator MarkAsClosedWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			MarkAsClosed();
		}

		/// <summary>
		/// Plays the animations with which view usually appears.
		/// </summary>
		protected virtual float PlayOpenAnimation()
		{
			float animationDuration = openAnimationSettings.delay + openAnimationSettings.duration;
			PlaySoundWithDelay (openAnimationSettings.sound, openAnimationSettings.delay);

			return animationDuration;
		}

		/// <summary>
		/// Plays the animations with which view usually disappears.
		/// </summary>
		protected virtual float PlayCloseAnimation()
		{
			float animationDuration = closeAnimationSettings.delay + closeAnimationSettings.duration;
			PlaySoundWithDelay (closeAnimationSettings.sound, closeAnimationSettings.delay);

			return animationDuration;
		}

		protected virtual void ResetAnimation()
		{}

		protected View[] GetChildViews()
		{
			return childrenViews;
		}

		/// <summary>
		/// Plays a sound. A convenience method that calls the sound manager.
		/// </summary>
		protected void PlaySoundWithDelay(AudioClip sound, float delay)
		{
			// The sound starts after the same delay as the visual animation.
			if (sound != null) {
				StartCoroutine(PlaySoundWithDelayCouroutine(sound, delay));
			}
		}

		private IEnumerator PlaySoundWithDelayCouroutine(AudioClip sound, float delay)
		{
			yield return new WaitForSeconds(delay);
			SimpleSingleton<AudioManager>.Instance.PlaySound(sound);
		}

		private IEnumerator CloseAutomaticallyWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			Close ();
		}

		protected ViewState GetCurrentState()
		{
			return _state;
		}

		protected bool IsOpen()
		{
			return GetCurrentState() == ViewState.Opened;
		}

		private void OnShakeUpdate(float shakeValue)
		{
			Vector3 updatedRotation = transform.localEulerAngles;

			// While the tween runs, z rotation jumps randomly within ±10 degrees. The final value
			// 1 puts it back to 0.
			if (shakeValue < 1.0f) {
				updatedRotation.z = UnityEngine.Random.Range(-1.0f, 1.0f) * 10;
			}
			else {
				updatedRotation.z = 0;
			}

			transform.localEulerAngles = updatedRotation;
		}
	}
}
