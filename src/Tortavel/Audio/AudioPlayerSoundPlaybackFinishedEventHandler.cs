namespace Tortavel.Audio
{
	/// <summary>
	/// Raised by AudioPlayer when one of its sounds has finished.
	/// </summary>
	public delegate void AudioPlayerSoundPlaybackFinishedEventHandler();
}
