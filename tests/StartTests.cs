using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void HostLoadsLoginAndRunsFramesUntilQuit()
    {
        var output = new StringWriter();
        Program.Run(new StringReader("screen\nquit\n"), output);

        Assert.Equal("Login", Application.loadedLevelName);
        Assert.NotNull(GameManager.GetInstance());
        Assert.Contains("GameManager started", Debug.lines);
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
