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
        Restart();
        UnityEngine.Random.InitState(1);
        Environment.SetEnvironmentVariable("GAME_SAVE", SavePath);
        Console.SetOut(Out);
    }

    /// <summary>Runs n frames of 1/60 s.</summary>
    protected static void Frames(int n) { for (int i = 0; i < n; i++) Frame.Step(GameHost.KeyScript.FrameTime); }

    /// <summary>A restart of the program: every object and static value goes, the save file stays.</summary>
    protected static void Restart()
    {
        Frame.Reset();
        typeof(GameManager).GetField("mScneLoadType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .SetValue(null, GameManager.SceneLoadType.Fist);
    }

    /// <summary>Builds the scene through the host's builder, then runs the key script.</summary>
    protected static void Play(string scene, string keys)
    {
        GameHost.Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.Build(scene);
        GameHost.KeyScript.Run(keys);
    }

    /// <summary>Runs more of the key script.</summary>
    protected static void Keys(string keys) => GameHost.KeyScript.Run(keys);

    protected static string TextOf(string path) => GameObject.Find(path)?.GetComponent<TMPro.TextMeshProUGUI>()?.text;

    public void Dispose()
    {
        Console.SetOut(mOldOut);
        Frame.Reset();
        if (File.Exists(SavePath)) File.Delete(SavePath);
    }
}
