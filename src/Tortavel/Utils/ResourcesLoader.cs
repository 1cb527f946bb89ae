using System.IO;
using UnityEngine;

namespace Tortavel.Utils
{
	/// <summary>
	/// Reads the files shipped beside the game.
	/// </summary>
	public static class ResourcesLoader
	{
		/// <summary>
		/// The bytes of a file under the streaming assets; empty, with a warning, when missing.
		/// </summary>
		public static byte[] GetBytesFromStreamingAsset(string path)
		{
			string filePath = Path.Combine(Application.streamingAssetsPath, path);
			if (!File.Exists(filePath))
			{
				ZedLogger.LogWarning("Streaming asset not found: " + filePath);
				return new byte[0];
			}
			return File.ReadAllBytes(filePath);
		}
	}
}
