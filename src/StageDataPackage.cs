using System;
using System.Collections.Generic;
using System.IO;
using Shooting.Planes.CS;
using Shooting.Planes.MyPlane;

namespace Shooting
{
    /// <summary>
    /// The state of the stage being played, kept across its scenes.
    /// </summary>
    public class StageDataPackage
    {
        public int TimeMain;
        public string CurrentStageName = string.Empty;
        public DifficultLevel Difficulty = DifficultLevel.Normal;
        public BaseMyPlane MyPlane;
        public BaseBoss Boss;
        public AutoPlane AI;
        /// <summary>The seed Ran was given when the run started.</summary>
        public int Seed;
        /// <summary>Whether Continue is offered while paused.</summary>
        public bool CanContinue;
        /// <summary>Ticks of slow motion left; the stage counts it down by 2 a tick.</summary>
        public int SlowMode;
        /// <summary>Ticks the screen still shakes.</summary>
        public int VibrateTime;
        /// <summary>Alpha of the interface, 0 to 255.</summary>
        public int InterfaceTrans = 255;
        /// <summary>The barrage scripts of the stage, keyed by path.</summary>
        public Dictionary<string, CS_Data> CS_Cathe = new Dictionary<string, CS_Data>();

        /// <summary>A new run: the clock at zero and a new seed.</summary>
        public void Init()
        {
            TimeMain = 0;
            SlowMode = 0;
            VibrateTime = 0;
            Seed = Environment.TickCount;
            Ran.Seed(Seed);
        }

        /// <summary>The stage tick: the clock, then every object on the field.</summary>
        public void UpdateData()
        {
            TimeMain++;
            if (VibrateTime > 0)
                VibrateTime--;
            ObjectManager.Instance.UpdateObjects();
        }

        public void GamePause(bool canContinue)
        {
            GlobalDataPackage.OnPause = true;
            CanContinue = canContinue;
        }

        public void GameUnPause()
        {
            GlobalDataPackage.OnPause = false;
        }

        public void VibrateStart(int ticks)
        {
            VibrateTime = ticks;
        }

        public void VibrateStop()
        {
            VibrateTime = 0;
        }

        /// <summary>Removes every enemy bullet that can be removed.</summary>
        public void RemoveBullets()
        {
            foreach (BaseObject bullet in ObjectManager.Instance.EnemyBulletList)
            {
                if (!bullet.UnRemoveable)
                    bullet.LifeTime = 0;
            }
        }

        public void ClearCSCathe()
        {
            CS_Cathe.Clear();
        }

        /// <summary>The script from CS_Cathe, or else from the file.</summary>
        public CS_Data LoadCS(string path)
        {
            CS_Data data;
            return CS_Cathe.TryGetValue(path, out data) ? data : new CS_Data(path);
        }

        /// <summary>Starts every .mbg script of the folder now, each at its tick 0.</summary>
        public void LoadStageMBG(string folder, bool undispear)
        {
            foreach (string f in Directory.GetFiles(folder.Replace('\\', Path.DirectorySeparatorChar), "*.mbg"))
            {
                ObjectManager.Instance.Generate_CSController(new CS_Data(folder + Path.GetFileName(f)), UnityEngine.Vector2.zero, false, undispear);
            }
        }

        /// <summary>
        /// Starts every script of CS_Cathe in folder, its ticks counted on the stage clock from
        /// baseTick.
        /// </summary>
        public void LoadFolderBrg(string folder, int baseTick)
        {
            foreach (KeyValuePair<string, CS_Data> pair in CS_Cathe)
            {
                if (pair.Key.StartsWith(folder) && pair.Key.IndexOf('\\', folder.Length) < 0)
                {
                    CSEmitterController controller = ObjectManager.Instance.Generate_CSController(pair.Value, UnityEngine.Vector2.zero, false, true);
                    controller.Time = TimeMain - baseTick;
                }
            }
        }
    }
}
