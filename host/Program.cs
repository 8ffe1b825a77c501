using System;
using System.IO;
using System.Linq;
using Shooting;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// dotnet run --project host -- [--scene Title] [--keys FILE] [--frames 600] [--game DIR]
    /// Runs the game in the working folder DIR (default: game), starting in the given scene, for the
    /// given number of frames, pressing the keys of the key script. Prints what happens, frame by frame.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = "Title", keys = null, game = "game";
            int frames = 600;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--keys": keys = Path.GetFullPath(args[i + 1]); break;
                    case "--frames": frames = int.Parse(args[i + 1]); break;
                    case "--game": game = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            var script = KeyScript.Load(keys);
            Directory.SetCurrentDirectory(game);
            Engine.Print = line => Console.WriteLine($"[{Engine.FrameCount}] {line}");
            Scenes.Register();
            Engine.LoadScene(scene);
            var input = "";
            for (int f = 1; f <= frames && !Engine.QuitRequested; f++)
            {
                Engine.RunFrame(script.HeldOn(f));
                var now = Held(GlobalDataPackage.KClass);
                if (now != input) Engine.Print("input: " + (now.Length == 0 ? "none" : now));
                input = now;
            }
            return 0;
        }

        // The KeyData flags that are set, by name.
        static string Held(KeyData k) =>
            string.Join(" ", typeof(KeyData).GetFields().Where(f => (bool)f.GetValue(k)).Select(f => f.Name));
    }
}
