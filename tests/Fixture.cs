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

    protected static Player P => GameManager.Ins.mPlayer;
    protected static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>Stands the player at a spot of the map, as a shortcut for the walk there.</summary>
    protected static void Put(float x, float y = 0.2f) { P.transform.position = new Vector3(x, y); Keys("1\n"); }

    /// <summary>Runs frames until the condition holds (at most max frames).</summary>
    protected static void Until(Func<bool> cond, int max = 600, string keys = "") { for (int i = 0; i < max && !cond(); i++) Keys("1 " + keys + "\n"); }

    /// <summary>The player turns to the enemy and slashes until it dies: it leaves 5 to 10 coins
    /// and a soul.</summary>
    protected static void SlashToDeath(EnemyControll enemy)
    {
        Keys("2 " + (enemy.transform.position.x < P.transform.position.x ? "LeftArrow" : "RightArrow") + "\n");
        for (int i = 0; i < 6 && !enemy.IsDeath(); i++) Keys("1 X\n20\n");
        Until(() => enemy == null, 60);
        Assert.True(enemy == null);
        Assert.InRange(UnityEngine.Object.FindObjectsOfType<MoneyObj>().Length, 5, 10);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoulItem>());
    }

    protected static string TextOf(string path) => GameObject.Find(path)?.GetComponent<TMPro.TextMeshProUGUI>()?.text;

    public void Dispose()
    {
        Console.SetOut(mOldOut);
        Frame.Reset();
        if (File.Exists(SavePath)) File.Delete(SavePath);
    }
}
