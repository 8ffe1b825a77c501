using System;
using System.IO;
using System.Linq;
using Shooting;
using Shooting.Menu;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// dotnet run --project host -- [--scene Title] [--stage A-2] [--keys FILE] [--frames 600]
    ///                               [--status N] [--game DIR]
    /// Runs the game in the working folder DIR (default: game), starting in the given scene (for a
    /// stage scene, on the given stage, as the stage select would), for the given number of frames,
    /// pressing the keys of the key script. Prints what happens, frame by frame, and with --status
    /// a line on the stage every N frames.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            return Run(args, Console.WriteLine);
        }

        /// <summary>Runs the game as Main does, each printed line going to print.</summary>
        public static int Run(string[] args, Action<string> print)
        {
            string scene = "Title", keys = null, game = "game", stage = null;
            int frames = 600, status = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--keys": keys = Path.GetFullPath(args[i + 1]); break;
                    case "--frames": frames = int.Parse(args[i + 1]); break;
                    case "--game": game = args[i + 1]; break;
                    case "--stage": stage = args[i + 1]; break;
                    case "--status": status = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            var script = KeyScript.Load(keys);
            Directory.SetCurrentDirectory(game);
            if (stage != null)
            {
                // As the stage select (or, for SC01 ... SC10, a card practice screen) does: a new
                // run on that stage, with a new recording.
                if (stage.StartsWith("SC"))
                {
                    SCPracticeData.StageName = stage;
                }
                else
                {
                    StageSelectData.StageName = stage;
                    SectionSelect.CurrentSection = stage.StartsWith("B") ? Section.SectionB : Section.SectionA;
                }
                GlobalDataPackage.PresentStageData = null;
                GlobalDataPackage.Rep = null;
            }
            Engine.Print = line => print($"[{Engine.FrameCount}] {line}");
            Scenes.Register();
            // A scene other than the first takes the managers and prefabs the first scene would have made.
            if (scene != "Title")
            {
                Engine.Build(Prefabs.Managers);
                Engine.Build(() => Prefabs.PlaneManager());
            }
            Engine.LoadScene(scene);
            var input = "";
            for (int f = 1; f <= frames && !Engine.QuitRequested; f++)
            {
                Input.JoystickNames = script.PadsOn(f) ?? Input.JoystickNames;
                Engine.RunFrame(script.HeldOn(f));
                var now = Held(GlobalDataPackage.KClass);
                if (now != input) Engine.Print("input: " + (now.Length == 0 ? "none" : now));
                input = now;
                if (status > 0 && f % status == 0)
                    Engine.Print(Status());
            }
            return 0;
        }

        // What a player would see of the stage: the clock, the plane, the boss, the enemy bullets.
        static string Status()
        {
            var data = GlobalDataPackage.PresentStageData;
            if (data == null || data.MyPlane == null)
                return "status: " + Engine.SceneName;
            var p = data.MyPlane;
            var boss = data.Boss == null ? "none" : $"phase {data.Boss.Life} HP {data.Boss.HealthPoint:0}{(data.Boss.OnSpell ? " spell" : "")}";
            return $"status: {Engine.SceneName} {data.CurrentStageName} tick {data.TimeMain} lives {p.Life} bombs {p.Spell} power {p.Power} score {p.Score} boss {boss} bullets {ObjectManager.Instance.EnemyBulletList.Count}{(GlobalDataPackage.OnPause ? " paused" : "")}";
        }

        // The KeyData flags that are set, by name.
        static string Held(KeyData k) =>
            string.Join(" ", typeof(KeyData).GetFields().Where(f => (bool)f.GetValue(k)).Select(f => f.Name));
    }
}
