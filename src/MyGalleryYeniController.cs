using System;
using UnityEngine;

/// <summary>
/// The game's way into the phone's gallery: the path of the picked image goes to the callback;
/// nothing happens when the player picks none.
/// </summary>
public static class MyGalleryYeniController
{
    public static void PickImage(int maxSize, Action<string> onImagePicked)
    {
        NativeGallery.GetImageFromGallery((path) =>
        {
            if (path != null)
            {
                onImagePicked(path);
            }
        }, "Select an image", "image/*");
    }
}
