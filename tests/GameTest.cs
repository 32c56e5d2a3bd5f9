using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, fresh saved data, and the game's scenes registered.</summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Debug.echo = false;
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Application.isQuitting = false;
        Input.touches.Clear();
        Program.RegisterScenes();
    }

    /// <summary>Starts the game as the host does.</summary>
    protected void StartGame()
    {
        Engine.LoadScene("Login");
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }
}
