// The start: plays the Unity player's part. It registers the scene and prefab builders, loads the
// first scene, then runs the key script read from standard input.
using System;
using UnityEngine.SceneManagement;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            SceneManager.Build(args.Length > 0 ? args[0] : "stage1");
            KeyScript.Run(Console.In, Console.Out);
            return 0;
        }
    }
}
