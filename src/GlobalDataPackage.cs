using System.Collections.Generic;
using System.IO;
using Shooting.Data;

namespace Shooting
{
    /// <summary>
    /// State shared by every scene. The settings are read from Settings.dat (or created) the first
    /// time the game touches this class.
    /// </summary>
    public static class GlobalDataPackage
    {
        public static KeyData KClass;//本帧的按键
        public static Settings SettingData = Settings.LoadORCreate();
        public static StageDataPackage PresentStageData;
        /// <summary>Set by StageDataPackage.GamePause and cleared by GameUnPause.</summary>
        public static bool OnPause;
        public static AICtrlMode CtrlMode;
        public static PlayerData_Touhou PData;
        /// <summary>The replay being recorded or played, or null.</summary>
        public static Replay Rep;
        /// <summary>A tick to jump to when a stage starts, for trying a late part of it.</summary>
        public static int TestStartTime;
        /// <summary>The scene each stage is played in.</summary>
        public static Dictionary<string, string> StageNameDic = new Dictionary<string, string>
        {
            ["A-1"] = "Section A", ["A-2"] = "Section A", ["A-3"] = "Section A", ["A-4"] = "Section A",
            ["A-5"] = "Section A", ["A-6"] = "Section A", ["A-7"] = "Section A",
            ["B-1"] = "Section B", ["B-2"] = "Section B", ["B-3"] = "Section B", ["B-4"] = "Section B", ["B-5"] = "Section B",
            ["B-6"] = "Section B", ["B-7"] = "Section B", ["B-8"] = "Section B", ["B-9"] = "Section B",
            ["STG"] = "STG", ["St0"] = "St0", ["SP"] = "SP",
            ["SC01"] = "SCPractice", ["SC02"] = "SCPractice", ["SC03"] = "SCPractice", ["SC04"] = "SCPractice", ["SC05"] = "SCPractice",
            ["SC06"] = "SCPractice", ["SC07"] = "SCPractice", ["SC08"] = "SCPractice", ["SC09"] = "SCPractice", ["SC10"] = "SCPractice",
        };

        /// <summary>The text of every barrage script loaded, keyed by its path as the game writes it.</summary>
        public static Dictionary<string, string> BarrageCathe = new Dictionary<string, string>();
        /// <summary>Whether the loaded scripts matched their MD5 list.</summary>
        public static bool BarrageFileChecked;

        /// <summary>
        /// Reads every file under folder (a relative path ending in a backslash) and its subfolders,
        /// keyed like "UserBarrage\A\A-2\03.brg".
        /// </summary>
        public static void LoadBarrageCathe(string folder)
        {
            string dir = folder.Replace('\\', Path.DirectorySeparatorChar);
            foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
            {
                string key = folder + Path.GetRelativePath(dir, f).Replace(Path.DirectorySeparatorChar, '\\');
                BarrageCathe[key] = File.ReadAllText(f);
            }
        }
    }
}
