// Stand-in for the NativeFilePicker plug-in (the phone's file picker): an exported file is written to the path that the
// setting ExportedFilePath gives (by default the environment variable GAME_EXPORTED_FILE), and that path is reported;
// no path means the player cancelled.
using System;
using System.IO;

public static class NativeFilePicker
{
    public static string ExportedFilePath = Environment.GetEnvironmentVariable("GAME_EXPORTED_FILE");

    public delegate void FilesExportedCallback(string path);

    public static void ExportFile(byte[] bytes, FilesExportedCallback callback)
    {
        if (string.IsNullOrEmpty(ExportedFilePath) || bytes == null) { callback(null); return; }
        string folder = Path.GetDirectoryName(Path.GetFullPath(ExportedFilePath));
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(ExportedFilePath, bytes);
        callback(ExportedFilePath);
    }
}
