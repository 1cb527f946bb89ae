using System.Collections.Generic;
using UnityEngine;

namespace Tortavel.Audio
{
	/// <summary>
	/// Plays the game's sounds through the one AudioPlayer, found in the scene or created on first
	/// use. Queued sounds wait until nothing plays and then follow one another.
	/// </summary>
	public class AudioManager : SimpleSingleton<AudioManager>
	{
		private AudioPlayer _player;
		private Queue<AudioClip> _queue = new Queue<AudioClip>();

		public void PlaySound(AudioClip clip)
		{
			GetPlayer().PlaySound(clip);
		}

		public void PlaySoundInQueue(AudioClip clip)
		{
			_queue.Enqueue(clip);
			if (!GetPlayer().IsSoundPlaying())
			{
				PlayNextInQueue();
			}
		}

		private void PlayNextInQueue()
		{
			if (_queue.Count > 0)
			{
				_player.PlaySound(_queue.Dequeue());
			}
		}

		private void HandleSoundPlaybackFinished()
		{
			if (!_player.IsSoundPlaying())
			{
				PlayNextInQueue();
			}
		}

		private AudioPlayer GetPlayer()
		{
			if (_player == null)
			{
				Object[] players = Object.FindObjectsOfType(typeof(AudioPlayer));
				_player = players.Length > 0 ? (AudioPlayer)players[0] : new GameObject("AudioPlayer").AddComponent<AudioPlayer>();
				_player.SoundPlaybackFinished += HandleSoundPlaybackFinished;
			}
			return _player;
		}
	}
}
