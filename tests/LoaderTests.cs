/*
 * Each test drives the Loader scene through its expansion-file check and then waits on game state
 * rather than a fixed frame count. With a main .obb file in the expansion path, the loader records
 * four permissions and moves on to Login. Without the file, the download buttons appear and the
 * download URL points at the test server's obb path. The remaining tests cover quitting, a refused
 * permission, an unreachable server and the channel-dependent labels.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoaderTests : GameTest
{
    /// <summary>
    /// The permission list and the downloader's URL and completion flag are static, so they are
    /// reset before each test to keep one test's outcome from reaching the next.
    /// </summary>
    public LoaderTests()
    {
        CheckPermission.NeedPermissionList.Clear();
        GooglePlayDownloader.url = null;
        GooglePlayDownloader.IsObbCompleted = false;
    }

    /// <summary>
    /// Loads the scene and returns its DownloadObbExample found by type, so tests can press its
    /// buttons directly.
    /// </summary>
    static DownloadObbExample StartLoader()
    {
        Engine.LoadScene("Loader");
        return Object.FindObjectOfType<DownloadObbExample>();
    }

    /// <summary>
    /// Creates the folder the downloader reports, then writes a one-byte main .obb file into it.
    /// </summary>
    static void PutMainObb()
    {
        string folder = GooglePlayDownloader.GetExpansionFilePath();
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "main.1.com.example.game.obb"), new byte[] { 1 });
    }

    [Fact]
    public void WithTheMainExpansionFileTheLoaderAsksThePermissionsAndLoadsLogin()
    {
        PutMainObb();
        StartLoader();
        // Waiting for GameManager's instance marks the move past the loader.
        Until(() => GameManager.GetInstance() != null);

        Assert.Equal("Login", Application.loadedLevelName);
        // All four recorded permission entries hold 0 once the check has passed.
        Assert.Equal(new[] { 0, 0, 0, 0 }, CheckPermission.NeedPermissionList.Values);
        Assert.True(GooglePlayDownloader.IsObbCompleted);
        Assert.Null(GooglePlayDownloader.url);
    }

    [Fact]
    public void WithoutItTheDownloadButtonsShowAndOnDownloadFetchesTheFileThenLoadsLogin()
    {
        DownloadObbExample loader = StartLoader();
        // The buttons only show once the file check has gone the other way, so the test waits for
        // them instead of counting frames.
        Until(() => loader.buttons.activeSelf);
        Assert.Equal(server.LoginUrl + "obb/main.1.obb", GooglePlayDownloader.url);
        Assert.Equal("Loader", Application.loadedLevelName);

        loader.OnDownload();
        Until(() => GameManager.GetInstance() != null);
        Assert.True(GooglePlayDownloader.IsObbCompleted);
    }

    [Fact]
    public void ExitQuits()
    {
        StartLoader().OnExit();

        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void ARefusedPermissionStopsAtTheLoaderEvenWithTheFilePresent()
    {
        PutMainObb();
        AndroidDevice.refused.Add("android.permission.SEND_SMS");
        DownloadObbExample loader = StartLoader();
        // Waits until all four permissions are recorded, then gives 40 more frames in which a
        // scene change or the buttons could still appear, so the negative asserts below carry
        // weight.
        Until(() => CheckPermission.NeedPermissionList.Count == 4);
        Engine.Frames(40);

        Assert.Equal("Loader", Application.loadedLevelName);
        Assert.False(loader.buttons.activeSelf);
        Assert.False(GooglePlayDownloader.IsObbCompleted);
    }

    [Fact]
    public void WithTheServerDownTheLoaderLogsTheFailureAndShowsNoButtons()
    {
        server.Stop();
        DownloadObbExample loader = StartLoader();
        // Only log lines written after the scene started are searched, so an earlier failure line
        // can't end the wait.
        int logged = Debug.lines.Count;
        Until(() => Debug.lines.Skip(logged).Any(l => l.StartsWith("error: Network connection failure")));

        Assert.False(loader.buttons.activeSelf);
        Assert.Equal("Loader", Application.loadedLevelName);
    }

    [Fact]
    public void TheTextsShownFollowTheChannel()
    {
        AccountControl.Channel = ChannelType.Android_EFun;
        DownloadObbExample loader = StartLoader();
        // One frame lets the component set its channel texts before they are read.
        Engine.Frame();

        Assert.Equal("Updaten", loader.labUpdate.text);
        Assert.Equal("Verlassen", loader.labQuit.text);
        Assert.StartsWith("Bevor Sie das Spiel betreten", loader.labTip.text);
    }
}
