using UnityEngine;

public class TextureScale
{
	/// <summary>
	/// Resizes tex in place to newWidth x newHeight. Each new pixel lies at the same fraction of the
	/// image as in the old one, corners on corners, and blends the four old pixels around it.
	/// </summary>
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] old = tex.GetPixels();
		int w = tex.width;
		int h = tex.height;
		float xRatio = newWidth > 1 ? (float)(w - 1) / (newWidth - 1) : 0;
		float yRatio = newHeight > 1 ? (float)(h - 1) / (newHeight - 1) : 0;
		Color[] pixels = new Color[newWidth * newHeight];

		for (int y = 0; y < newHeight; y++)
		{
			int y0 = (int)(y * yRatio);
			int y1 = y0 + 1 < h ? y0 + 1 : y0;
			float fy = y * yRatio - y0;
			for (int x = 0; x < newWidth; x++)
			{
				int x0 = (int)(x * xRatio);
				int x1 = x0 + 1 < w ? x0 + 1 : x0;
				float fx = x * xRatio - x0;
				Color bottom = old[y0 * w + x0] * (1 - fx) + old[y0 * w + x1] * fx;
				Color top = old[y1 * w + x0] * (1 - fx) + old[y1 * w + x1] * fx;
				pixels[y * newWidth + x] = bottom * (1 - fy) + top * fy;
			}
		}

		tex.Reinitialize(newWidth, newHeight);
		tex.SetPixels(pixels);
		tex.Apply();
	}
}
