// Stand-in for the Unity engine (UnityEngine): textures that keep their RGBA pixels; PNG/JPEG through StbImageSharp and StbImageWriteSharp.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5
	}

	public enum TextureWrapMode
	{
		Clamp = 1
	}

	public enum FilterMode
	{
		Bilinear = 1
	}

	/// <summary>
	/// An image: its size and its pixels, 4 bytes (RGBA) each, row after row.
	/// </summary>
	public class Texture : Object
	{
		internal byte[] pixels;

		public int width { get; private set; }

		public int height { get; private set; }

		public TextureWrapMode wrapMode { get; set; }

		public FilterMode filterMode { get; set; }

		public int anisoLevel { get; set; }

		internal void Resize(int newWidth, int newHeight, byte[] newPixels)
		{
			width = newWidth;
			height = newHeight;
			pixels = newPixels ?? new byte[newWidth * newHeight * 4];
		}

		/// <summary>
		/// Draws the source over the whole texture (nearest pixel).
		/// </summary>
		internal void Draw(Texture source)
		{
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Array.Copy(source.pixels, ((y * source.height / height) * source.width + x * source.width / width) * 4, pixels, (y * width + x) * 4, 4);
				}
			}
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Resize(width, height, null);
		}

		/// <summary>
		/// Decodes PNG or JPEG bytes and takes their size; false (the texture unchanged) when they cannot be decoded.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			Resize(image.Width, image.Height, image.Data);
			return true;
		}

		public byte[] EncodeToPNG()
		{
			var stream = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		/// <summary>
		/// Copies that part of the active render texture into this texture at (destX, destY).
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
			{
				Array.Copy(from.pixels, ((y + (int)source.y) * from.width + (int)source.x) * 4, pixels, ((y + destY) * width + destX) * 4, (int)source.width * 4);
			}
		}

		/// <summary>
		/// Nothing to upload here: the pixels are the texture.
		/// </summary>
		public void Apply()
		{
		}
	}

	/// <summary>
	/// The target of a camera; Camera.Render draws into its pixels.
	/// </summary>
	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			Resize(width, height, null);
		}
	}
}
