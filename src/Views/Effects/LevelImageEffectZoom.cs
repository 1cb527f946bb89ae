using UnityEngine;

namespace OBTARO.Facemania.Views.Effects
{
	/// <summary>
	/// Zooms the effect camera in on the image and back out to the full view as the distortion
	/// clears.
	/// </summary>
	public class LevelImageEffectZoom : ILevelEffect
	{
		/// <summary>
		/// The share of the full view the camera shows at full distortion.
		/// </summary>
		private const float closestView = 0.2f;

		private float _fullSize;
		private float _zoomedSize;

		public void Init(UITexture texture, Camera camera, GameObject plane)
		{}

		public void Process(UITexture texture, Camera camera, GameObject plane, float percents)
		{
			// LevelImageView sets the full view when the image loads and when its scale changes, so
			// a size this effect did not set is taken as the new full view.
			if (camera.orthographicSize != _zoomedSize)
			{
				_fullSize = camera.orthographicSize;
			}

			// 1 shows a fifth of the full view, 0.5 three fifths, 0 all of it.
			_zoomedSize = _fullSize * Mathf.Lerp(1f, closestView, percents);
			camera.orthographicSize = _zoomedSize;
		}
	}
}
