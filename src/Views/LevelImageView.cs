/*
 * Shows a level's picture through an off-screen effect: the decoded image is placed on a plane, a
 * camera renders that plane into a RenderTexture, and the UITexture displays the result. LoadImage
 * chooses one of three effects from the level position and builds the textures.
 * UpdateLevelImageDistortion then passes the distortion amount to that effect. LateUpdate keeps
 * the camera's orthographic size in step with the view's scale. FinishWithDelay shrinks the view
 * at the end of a level.
 */
using UnityEngine;

using Tortavel.Utils;
using System;
using System.IO;
using OBTARO.Facemania.Views.Effects;

namespace OBTARO.Facemania.Views
{
	public class LevelImageView : View
	{
		public UITexture image;
		
		public Camera effectCamera;
		public GameObject effectPlane;
		
		public AudioClip scaleDownSound;
		
		public Transform tilesContainer;
		public GameObject tilePrefab;
		public Shader tileShader;
		public Shader pixelationShader;
		
		private float _previousScale;
		/// <summary>
		/// Set by UpdateScale; it is applied the next time LoadImage runs or LateUpdate sees a
		/// change in x scale.
		/// </summary>
		private float _globalScale = 1;
		
		private float _cameraScale = 1f;
		/// <summary>
		/// Starts at -0.1 so the first call to UpdateLevelImageDistortion, even with 0, reaches the
		/// effect.
		/// </summary>
		private float _distortionPercent = -0.1f;
		private bool _cameraStatus = true;
		

		private ILevelEffect _effect;
		
		// Made in LoadImage; the view destroys them with itself.
		private Texture2D _decompressedTexture;
		private RenderTexture _renderTexture;


		/// <summary>
		/// After LoadImage, this is the RenderTexture the effect camera draws into, not the source
		/// image.
		/// </summary>
		public Texture Image
		{
			get
			{
				return image.mainTexture;
			}
		}
		
		public void LoadImage(string imageName, int levelPosition)
		{
			// Rotates through the effects by position: 0 gives tiles, 1 gives zoom, 2 gives
			// pixelation, so position 7 gives zoom.
			int effectType = levelPosition%3;
			switch(effectType){
			case 0:
				_effect = new LevelImageEffectTiles(tilesContainer, tilePrefab, tileShader);
				break;
			case 1:
				_effect = new LevelImageEffectZoom();
				break;
			case 2:
				_effect = new LevelImageEffectPixelation(pixelationShader);
				break;
			}
			_effect.Init(image,effectCamera,effectPlane);
			// Replaces every "jpg" in the name, so "cat.jpg" is read as "cat.fm" from the Levels
			// folder in streaming assets.
			imageName = imageName.Replace("jpg","fm");
			
            string imagePath = Path.Combine( "Levels", imageName );
			
			// The 500x500 size is only the starting size; LoadImage replaces the texture contents
			// with the decoded image.
			Texture2D decompressedTexture = new Texture2D(500, 500, TextureFormat.ARGB32, false);
			decompressedTexture.LoadImage(ResourcesLoader.GetBytesFromStreamingAsset(imagePath));
	        
		 	if (decompressedTexture) 
			{
	            decompressedTexture.wrapMode = TextureWrapMode.Clamp;
	            decompressedTexture.filterMode = FilterMode.Bilinear;
	            decompressedTexture.anisoLevel = 0;
	        }
			
			RenderTexture renderTexture = new RenderTexture (500, 500, 24);
	        renderTexture.name = "Dynamic Texture " + imageName + " " + UnityEngine.Random.Range(0,100);
			
			effectCamera.targetTexture = renderTexture;
			_decompressedTexture = decompressedTexture;
			_renderTexture = renderTexture;
			
			effectPlane.renderer.material.mainTexture = decompressedTexture;
			
			image.mainTexture = renderTexture;
			
			effectCamera.Render();
			
			float scaleFactor = 1f;
			if(UIRoot.list.Count > 0)
			{
				UIRoot uiRoot = UIRoot.list[0];
				// For example, a minimumHeight of 480 and a manualHeight of 960 give a factor of
				// 0.5, which makes the camera size 0.2605 times the global scale.
				scaleFactor =  (float)uiRoot.minimumHeight / (float)uiRoot.manualHeight;
			}
			
			_cameraScale = 0.521f * scaleFactor;
			
			effectCamera.orthographicSize = _cameraScale*_globalScale;
			
		}
		
		private void OnDestroy()
		{
			Destroy(_decompressedTexture);
			Destroy(_renderTexture);
		}
		
		public void UpdateLevelImageDistortion(float percents)
		{
			if(_distortionPercent == 0 )
			{
				_cameraStatus = true;
			} else {
				_cameraStatus = true;
			}
			
			// Repeating the same percentage does not reprocess the effect.
			if(_distortionPercent == percents)
				return;
			
			_effect.Process(image,effectCamera, effectPlane, percents);
			_distortionPercent = percents;
		}
		
		private void LateUpdate()
		{
			// _previousScale starts at 0, so the first frame with a non-zero scale always sets the
			// camera size.
			if( _previousScale == transform.localScale.x )
				return;
			
			float scaleFactor = 1f;
			if(UIRoot.list.Count > 0)
			{
				UIRoot uiRoot = UIRoot.list[0];
				scaleFactor =  (float)uiRoot.minimumHeight / (float)uiRoot.manualHeight;
			}
			
			_cameraScale = 0.521f * scaleFactor;
			// Unlike LoadImage, this also multiplies by the view's own x scale, so the render
			// follows scale tweens such as the one in FinishWithDelay.
			effectCamera.orthographicSize = _cameraScale*_globalScale*transform.localScale.x;
			_previousScale = transform.localScale.x;
			
			effectCamera.gameObject.SetActive(_cameraStatus);
		}
		
		/// <summary>
		/// Shrinks the view to half size after the close delay plus the extra delay, and plays the
		/// sound when that shrink starts. It returns when the shrink ends: a duration of 0.5, a
		/// delay of 0.2 and an extra 1 give 1.7.
		/// </summary>
		public float FinishWithDelay(float delay)
		{
			float delayTotal = this.closeAnimationSettings.duration + this.closeAnimationSettings.delay + delay;
			
			iTween.Stop(base.gameObject);
			iTween.ScaleTo(base.gameObject, iTween.Hash(
				iTweenParameters.scale, Vector3.one * 0.5f,
				iTweenParameters.time, this.closeAnimationSettings.duration,
				iTweenParameters.delay, this.closeAnimationSettings.delay + delay,
				iTweenParameters.easetype, this.closeAnimationSettings.easing,
				iTweenParameters.islocal, true
				));
			
			if(scaleDownSound != null)
			{
				PlaySoundWithDelay( scaleDownSound, closeAnimationSettings.delay + delay );
			}
			
			return delayTotal;
		}
		
		public void UpdateScale(float scale)
		{
			_globalScale = scale;
		}
		
	}
}
