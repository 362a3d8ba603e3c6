// Stand-in for the TextureScale helper script: resizes a texture's pixels in place, bilinearly.
using UnityEngine;

public static class TextureScale
{
    public static void Bilinear(Texture2D texture, int newWidth, int newHeight)
    {
        Color[] source = texture.GetPixels();
        int w = texture.width, h = texture.height;
        var result = new Color[newWidth * newHeight];
        for (int y = 0; y < newHeight; y++)
            for (int x = 0; x < newWidth; x++)
            {
                // Corner texels map onto corner texels here, scaling x by (w-1)/(newWidth-1),
                // unlike the TextureScale script, which scales by (w-1)/newWidth.
                float fx = newWidth > 1 ? x * (w - 1f) / (newWidth - 1f) : 0f, fy = newHeight > 1 ? y * (h - 1f) / (newHeight - 1f) : 0f;
                int x0 = (int)fx, y0 = (int)fy, x1 = Mathf.Min(x0 + 1, w - 1), y1 = Mathf.Min(y0 + 1, h - 1);
                Color bottom = Color.Lerp(source[y0 * w + x0], source[y0 * w + x1], fx - x0);
                Color top = Color.Lerp(source[y1 * w + x0], source[y1 * w + x1], fx - x0);
                result[y * newWidth + x] = Color.Lerp(bottom, top, fy - y0);
            }
        texture.Resize(newWidth, newHeight);
        texture.SetPixels(result);
        texture.Apply();
    }
}
