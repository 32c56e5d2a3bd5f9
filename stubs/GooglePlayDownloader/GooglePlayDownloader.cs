// Stand-in for the Google Play expansion-file (OBB) plugin. The expansion folder is a folder on this
// machine under Application.persistentDataPath; a main OBB file there counts as downloaded, and
// FetchOBB downloads it from url over HTTP and writes it there.
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Finds the game's expansion files in the expansion folder and downloads the main one.
/// </summary>
public static class GooglePlayDownloader
{
    const string Package = "com.example.game";

    /// <summary>The version the expansion files belong to, the app's version code.</summary>
    public static int version = 1;
    public static string url;
    public static int obbTotalBytes;
    /// <summary>Whether the store's own download service is used; here the file comes from url either way.</summary>
    public static bool IsGoogleChannel;
    public static bool IsObbCompleted;

    public static bool RunningOnAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "Android", "obb", Package);
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return Existing(expansionFilePath, "main");
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return Existing(expansionFilePath, "patch");
    }

    static string Existing(string expansionFilePath, string kind)
    {
        string file = Name(expansionFilePath, kind);
        return File.Exists(file) ? file : null;
    }

    static string Name(string expansionFilePath, string kind)
    {
        return Path.Combine(expansionFilePath, kind + "." + version + "." + Package + ".obb");
    }

    public static void SetDownloadInfo()
    {
        Debug.Log("Expansion file " + url + ", " + obbTotalBytes + " bytes");
    }

    /// <summary>Downloads the main expansion file in the background; it appears once complete.</summary>
    public static void FetchOBB()
    {
        string folder = GetExpansionFilePath();
        string file = Name(folder, "main");
        WWW download = new WWW(url);
        Task.Run(() =>
        {
            SpinWait.SpinUntil(() => download.isDone);
            if (download.error != null)
            {
                Debug.LogError("Expansion file download failed: " + download.error);
                return;
            }
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(file + ".part", download.bytes);
            File.Move(file + ".part", file, true);
        });
    }
}
