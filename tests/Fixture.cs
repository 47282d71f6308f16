// Test support: each test starts from a fresh engine and its own save file, and can read what
// the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Out = new StringWriter();
    readonly TextWriter mOldOut = Console.Out;
    protected readonly string SavePath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".es3");

    protected GameTest()
    {
        Frame.Reset();
        UnityEngine.Random.InitState(1);
        Environment.SetEnvironmentVariable("GAME_SAVE", SavePath);
        Console.SetOut(Out);
    }

    /// <summary>Runs n frames of 1/60 s.</summary>
    protected static void Frames(int n) { for (int i = 0; i < n; i++) Frame.Step(GameHost.KeyScript.FrameTime); }

    /// <summary>A restart of the program: every object goes, the save file stays.</summary>
    protected static void Restart() => Frame.Reset();

    public void Dispose()
    {
        Console.SetOut(mOldOut);
        Frame.Reset();
        if (File.Exists(SavePath)) File.Delete(SavePath);
    }
}
