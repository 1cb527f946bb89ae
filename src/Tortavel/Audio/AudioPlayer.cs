/*
 * Plays one-shot clips and counts how many are still sounding, lowering the count after each
 * clip's length and then raising SoundPlaybackFinished once per clip. Only one instance is kept,
 * and it persists across scene loads.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace Tortavel.Audio {
	public class AudioPlayer : MonoBehaviour {
		
		/// <summary>
		/// Raised by PlaySound and lowered by its coroutine once the clip's length has passed.
		/// </summary>
		private int _soundsPlaying;
		private static AudioPlayer instance = null;

		public AudioPlayerSoundPlaybackFinishedEventHandler SoundPlaybackFinished;

		public void PlaySound(AudioClip sound){
			_soundsPlaying++;
			AudioSource.PlayClipAtPoint(sound, Vector3.zero);
			base.StartCoroutine(SendPlaybackFinishedEventWithDelay(sound.length));
		}

		public bool IsSoundPlaying() {
			return _soundsPlaying > 0;
		}

		IEnumerator SendPlaybackFinishedEventWithDelay(float seconds) {
			// WaitForSeconds uses scaled time, so a 2.5 second clip is counted for 2.5 seconds of
			// game time.
			yield return new WaitForSeconds(seconds);
			_soundsPlaying--;
			if(this.SoundPlaybackFinished != null) {
				this.SoundPlaybackFinished();
			}
		}

		void Awake() {
			// Extra copies destroy their own GameObject and return before DontDestroyOnLoad, so
			// only the first instance persists.
			if (instance != null && instance != this) {
				Destroy(this.gameObject);
				return;
			} else {
				instance = this;
			}
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
