using System.Collections.Generic;
using System.IO;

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
