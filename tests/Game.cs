using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs each test in a fresh engine, in a temporary copy of game/ that serves as the working folder.
    /// </summary>
    public static class Game
    {
        static string copy;

        public static List<string> Start()
        {
            if (copy == null)
            {
                var dir = AppContext.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "game", "UserImage"))) dir = Path.GetDirectoryName(dir);
                copy = Path.Combine(Path.GetTempPath(), "shooting-tests-" + Guid.NewGuid().ToString("N"));
                CopyTree(Path.Combine(dir, "game"), copy);
            }
            Directory.SetCurrentDirectory(copy);
            File.Delete(Shooting.Data.PlayerData_Touhou.FileName);
            File.Delete(Shooting.Settings.FileName);
            Shooting.GlobalDataPackage.SettingData = Shooting.Settings.LoadORCreate();
            Shooting.GlobalDataPackage.PresentStageData = null;
            Shooting.GlobalDataPackage.Rep = null;
            Shooting.GlobalDataPackage.PData = null;
            Shooting.GlobalDataPackage.BarrageCathe.Clear();
            Shooting.StageSelectData.StageName = Shooting.SCPracticeData.StageName = string.Empty;
            Shooting.ReplayModeData.OnReplay = false;
            Shooting.Menu.SectionSelect.CurrentSection = Shooting.Menu.Section.SectionA;
            Shooting.Menu.SectionSelect.IsStarting = false;
            Engine.Reset();
            Engine.Rethrow = true;
            var log = new List<string>();
            Engine.Print = log.Add;
            global::Host.Scenes.Register();
            return log;
        }

        public static void CopyTree(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (var d in Directory.GetDirectories(from)) CopyTree(d, Path.Combine(to, Path.GetFileName(d)));
        }

        /// <summary>Runs the host on the copy of game/ with the given key script; returns what it printed.</summary>
        public static List<string> Host(string scene, string stage, string keys, int frames, List<string> log = null)
        {
            log = log ?? Start();
            File.WriteAllText("test.keys", keys);
            var args = new List<string> { "--scene", scene, "--keys", "test.keys", "--frames", frames.ToString(), "--game", "." };
            if (stage != null)
                args.AddRange(new[] { "--stage", stage });
            global::Host.Program.Run(args.ToArray(), log.Add);
            return log;
        }

        /// <summary>Whether a printed line ends with text.</summary>
        public static bool Printed(List<string> log, string text) => log.Exists(l => l.EndsWith(text));

        /// <summary>Runs frames until a line printed from now on ends with text, at most limit of them.</summary>
        public static void RunUntil(List<string> log, string text, int limit, params KeyCode[] held)
        {
            int from = log.Count;
            bool Seen() => log.FindIndex(from, l => l.EndsWith(text)) >= 0;
            for (int i = 0; i < limit && !Seen(); i++)
                Engine.RunFrame(held);
            Assert.True(Seen(), text);
        }

        /// <summary>Presses each key for one frame, then runs the given frames.</summary>
        public static void Press(int frames, params KeyCode[] keys)
        {
            foreach (var key in keys)
            {
                Engine.RunFrame(new[] { key });
                Engine.RunFrame(new KeyCode[0]);
            }
            Run(frames);
        }

        public static void Run(int frames, params KeyCode[] held)
        {
            for (int i = 0; i < frames; i++) Engine.RunFrame(held);
        }
    }
}
