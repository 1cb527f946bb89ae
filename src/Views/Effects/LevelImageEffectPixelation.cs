/*
 * Pixelates the camera image as a level effect. Init adds a Pixelated component to the camera, and
 * each Process call sets its pixel size from the progress value through a sine ease. Init must run
 * before Process.
 */
using UnityEngine;

namespace OBTARO.Facemania.Views.Effects
{
	public class LevelImageEffectPixelation : ILevelEffect
	{
		private delegate float EasingFunction(float start, float end, float value);
		
		private Pixelated _pixelated;
		private Shader _shader;
		private EasingFunction _ease;
		
		public LevelImageEffectPixelation(Shader shader)
		{
			_shader = shader;
			_ease = easeInOutSine;
		}
		
		public void Process(UITexture texture, Camera camera, GameObject plane, float percents)
		{
			// The ease runs from 30 toward 1 on 1 - percents, so percents 0 gives pixel size 1,
			// 0.5 gives 15.5 and 1 gives 30.
			_pixelated.pixelWidth	= _ease(30f, 1f, 1f-percents);
			_pixelated.pixelHeight 	= _ease(30f, 1f, 1f-percents);
		}
	
		public void Init(UITexture texture, Camera camera, GameObject plane)
		{
			_pixelated = camera.gameObject.AddComponent<Pixelated>();
			_pixelated.shader = _shader;
		}
		
		// Private
		
		private float linear(float start, float end, float value)
		{
			return Mathf.Lerp(start, end, value);
		}
		
		private float easeOutCubic(float start, float end, float value)
		{
			value--;
			end -= start;
			return end * (value * value * value + 1) + start;
		}
		
		private float easeInOutSine(float start, float end, float value)
		{
			end -= start;
			return -end / 2 * (Mathf.Cos(Mathf.PI * value / 1) - 1) + start;
		}
		
		private float easeInCirc(float start, float end, float value)
		{
			end -= start;
			return -end * (Mathf.Sqrt(1 - value * value) - 1) + start;
		}
	}
}
