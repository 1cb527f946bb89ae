/*
 * Builds textures from image bytes stored as TextAsset resources, and holds image paths for three
 * resolutions.
 */
using UnityEngine;

namespace Tortavel.Utils {
	public class AssetsLoader {
		public static Texture2D LoadTexture(string path, int width, int height) {
			Texture2D tex2d;
			TextAsset textureContainer;
			
			// A missing resource gives null here, and the .bytes access below then throws.
			textureContainer = Resources.Load(path, typeof(TextAsset)) as TextAsset;

			tex2d = new Texture2D(width, height, TextureFormat.ARGB32, false);
			// LoadImage replaces the width and height given above with the image's own size.
			tex2d.LoadImage(textureContainer.bytes);
			// Int Random.Range excludes its maximum, so the suffix runs from 0 to 1000, and names
			// can repeat.
			tex2d.name = path + "_" + Random.Range(0, 1001);
			return tex2d;
		}
	}
	
	[System.Serializable]
	public class ImagePath {
		
		public string SD;
		public string HD;
		public string SHD;
	}
}
