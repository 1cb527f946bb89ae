using System.IO;
using UnityEngine;

/// <summary>
/// Turns rendered images into files that can be shared.
/// </summary>
public static class ResourcesImagesLoader
{
	/// <summary>
	/// The texture's pixels as PNG, read back through a Texture2D.
	/// </summary>
	public static byte[] GetBytesForRenderTexture(RenderTexture texture)
	{
		RenderTexture previous = RenderTexture.active;
		RenderTexture.active = texture;

		Texture2D image = new Texture2D(texture.width, texture.height, TextureFormat.ARGB32, false);
		image.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
		image.Apply();

		RenderTexture.active = previous;
		return image.EncodeToPNG();
	}

	/// <summary>
	/// Writes the bytes to a file under the persistent data path and returns its path.
	/// </summary>
	public static string SaveBytesToDisk(string fileName, byte[] bytes)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		File.WriteAllBytes(path, bytes);
		return path;
	}
}
