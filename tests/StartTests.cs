/*
 * Checks host start-up and the single GameManager. Running the program with a screen and a quit
 * command loads the Loader level, prints both labels and quits. Loading Login again keeps the
 * first manager alive and alone.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void HostLoadsTheLoaderAndRunsFramesUntilQuit()
    {
        var output = new StringWriter();
        Program.Run(new StringReader("screen\nquit\n"), output);

        Assert.Equal("Loader", Application.loadedLevelName);
        Assert.Contains("DownloadObbExample(Clone)/labUpdate: 更新", output.ToString());
        Assert.Contains("DownloadObbExample(Clone)/labQuit: 退出", output.ToString());
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void GameManagerStaysTheOnlyOneWhenLoginIsLoadedAgain()
    {
        StartGame();
        GameManager first = GameManager.GetInstance();

        Application.LoadLevel("Login");
        Engine.Frames(2);

        Assert.Same(first, GameManager.GetInstance());
        Assert.True(first);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
    }
}
