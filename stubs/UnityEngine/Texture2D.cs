// Stands in for the Unity engine (not rebuilt here): a texture is a grid of colours in memory,
// row 0 at the bottom as in the engine. Nothing is uploaded or drawn.
using System;
using StbImageSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32
	}

	public enum TextureWrapMode
	{
		Repeat
	}

	public class Texture2D : Object
	{
		public TextureWrapMode wrapMode;
		private Color[] pixels;

		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			Reinitialize(width, height);
		}

		/// <summary>
		/// Drops the pixels, so a destroyed texture that is still used throws.
		/// </summary>
		internal void Free()
		{
			pixels = null;
		}

		public void Reinitialize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Coordinates outside the texture wrap around, as every texture here is set to Repeat.
		/// </summary>
		private int Index(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;

		/// <summary>
		/// RGBA32 holds each channel from 0 to 1, so brighter sums stop at white.
		/// </summary>
		private static Color Clamp(Color c) => new Color(Math.Clamp(c.r, 0, 1), Math.Clamp(c.g, 0, 1), Math.Clamp(c.b, 0, 1), Math.Clamp(c.a, 0, 1));

		public Color GetPixel(int x, int y) => pixels[Index(x, y)];

		public void SetPixel(int x, int y, Color color)
		{
			pixels[Index(x, y)] = Clamp(color);
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int i = 0; i < block.Length; i++)
			{
				block[i] = GetPixel(x + i % blockWidth, y + i / blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = Clamp(colors[i]);
			}
		}

		public void Apply()
		{
		}

		/// <summary>
		/// Decodes a PNG and takes its size; the image's top row becomes the texture's last row.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			Reinitialize(image.Width, image.Height);
			for (int i = 0; i < pixels.Length; i++)
			{
				int j = ((height - 1 - i / width) * width + i % width) * 4;
				pixels[i] = new Color(image.Data[j] / 255f, image.Data[j + 1] / 255f, image.Data[j + 2] / 255f, image.Data[j + 3] / 255f);
			}
			return true;
		}
	}
}
