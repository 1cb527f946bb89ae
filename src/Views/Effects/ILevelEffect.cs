using UnityEngine;

namespace OBTARO.Facemania.Views.Effects
{
	/// <summary>
	/// A distortion of the level image; percents runs from 1 (fully distorted) to 0 (clear).
	/// </summary>
	public interface ILevelEffect
	{
		void Init(UITexture texture, Camera camera, GameObject plane);

		void Process(UITexture texture, Camera camera, GameObject plane, float percents);
	}
}
