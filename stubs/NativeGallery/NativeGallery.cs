// Stand-in for the NativeGallery plug-in (the phone's photo gallery): the picked file is the path that the setting
// PickedFilePath gives (by default the environment variable GAME_PICKED_FILE); no path means the player cancelled.
// A saved image is copied into the folder Gallery of the data folder, under its album; the picker is never busy.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public static string PickedFilePath = Environment.GetEnvironmentVariable("GAME_PICKED_FILE");

    public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }
    public delegate void MediaPickCallback(string path);
    public delegate void MediaSaveCallback(bool success, string path);
    public struct ImageProperties { public int width, height; }

    public static bool IsMediaPickerBusy() { return false; }

    public static ImageProperties GetImageProperties(string imagePath)
    {
        var texture = new Texture2D(2, 2);
        if (!File.Exists(imagePath) || !texture.LoadImage(File.ReadAllBytes(imagePath))) return new ImageProperties();
        return new ImageProperties { width = texture.width, height = texture.height };
    }

    public static Permission SaveImageToGallery(string existingMediaPath, string album, string filename, MediaSaveCallback callback = null)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, filename + Path.GetExtension(existingMediaPath));
        File.Copy(existingMediaPath, path, true);
        if (callback != null) callback(true, path);
        return Permission.Granted;
    }

    public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*")
    {
        callback(string.IsNullOrEmpty(PickedFilePath) ? null : PickedFilePath);
        return Permission.Granted;
    }

    /// <summary>The image at the path, its longest side brought down to maxSize; null when it is not an image.</summary>
    public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true, bool generateMipmaps = true, bool linearColorSpace = false)
    {
        if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath)) return null;
        var texture = new Texture2D(2, 2);
        if (!texture.LoadImage(File.ReadAllBytes(imagePath))) return null;
        int longest = Math.Max(texture.width, texture.height);
        if (maxSize > 0 && longest > maxSize)
            TextureScale.Bilinear(texture, Math.Max(1, texture.width * maxSize / longest), Math.Max(1, texture.height * maxSize / longest));
        return texture;
    }
}
