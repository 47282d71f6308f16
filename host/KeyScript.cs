// The key script: `N key key ...` holds those keys for N frames of 1/60 s, then releases them;
// `N` alone waits; `look` prints the screen; blank lines and `#` lines are skipped.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace GameHost
{
    public static class KeyScript
    {
        public const float FrameTime = 1 / 60f;

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null && !Frame.QuitRequested)
            {
                line = line.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                if (line == "look") { Look.Print(output); continue; }
                var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (!int.TryParse(parts[0], out int frames)) { output.WriteLine("key script: cannot read \"" + line + "\""); continue; }
                Input.SetKeys(parts.Skip(1).Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k, true)));
                for (int i = 0; i < frames && !Frame.QuitRequested; i++) Frame.Step(FrameTime);
                Input.SetKeys(new KeyCode[0]);
            }
        }

        public static void Run(string script) => Run(new StringReader(script), Console.Out);
    }
}
