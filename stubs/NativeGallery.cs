// Stands in for the NativeGallery package (the device's photo gallery): the picture is written
// into Gallery/<album>/ under persistentDataPath and the callback reports no error.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public enum Permission { Denied, Granted }
    public delegate void MediaSaveCallback(string error);

    public static Permission SaveImageToGallery(Texture2D image, string album, string filename, MediaSaveCallback callback)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, filename), image.EncodeToPNG());
        Console.WriteLine("gallery: " + Path.Combine(folder, filename));
        callback?.Invoke(null);
        return Permission.Granted;
    }
}
