using System;
using System.Collections.Generic;
using System.IO;
using Shooting.Data;
using Shooting.Planes.CS;
using Shooting.Planes.MyPlane;
using Shooting.Planes.Story;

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
        public BaseStory Story;
        public AutoPlane AI;
        public bool OnReplay;
        public bool OnPractice;
        public int ContinueTimes;
        public Language StageLang;
        /// <summary>The header of the replay being recorded or played.</summary>
        public ReplayInfo RepInfo;
        /// <summary>The records of this run's rank and plane, and of this stage (an empty one until
        /// the stage looks its own up).</summary>
        public ClearHistory C_History;
        public List<ScoreHistory> S_History;
        public StageHistory ST_History = new StageHistory();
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

        /// <summary>A new run: the clock at zero and a new seed, which Ran takes on the first tick.</summary>
        public void Init()
        {
            TimeMain = 0;
            SlowMode = 0;
            VibrateTime = 0;
            Seed = Environment.TickCount;
        }

        /// <summary>
        /// The stage tick: the clock, the keys (recorded into the replay, or in a replay taken from
        /// it instead of the keyboard), then every object on the field. A replay seeds Ran from its
        /// header, so it plays out as the run did.
        /// </summary>
        public void UpdateData()
        {
            TimeMain++;
            if (TimeMain == 1)
            {
                Ran.Seed(OnReplay ? RepInfo.Seed : Seed);
            }
            if (GlobalDataPackage.Rep != null)
            {
                if (OnReplay)
                {
                    GlobalDataPackage.KClass = GlobalDataPackage.Rep.Play();
                }
                else
                {
                    GlobalDataPackage.Rep.Record(GlobalDataPackage.KClass, SlowMode > 0);
                }
            }
            if (C_History != null)
            {
                C_History.PlayingTime++;
            }
            if (VibrateTime > 0)
            {
                VibrateTime--;
            }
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

        /// <summary>The full name of the plane flown, as the records name it.</summary>
        private string PlaneFullName
        {
            get { return (MyPlane is MyPlane_Beril ? MyPlaneFullName.Beril : MyPlaneFullName.MistyZ).ToString(); }
        }

        /// <summary>The totals of this run's rank and plane.</summary>
        public bool FindClear(ClearHistory record)
        {
            return record.Rank == Difficulty && record.MyPlaneFullName == PlaneFullName;
        }

        /// <summary>The high score of this run's rank and plane.</summary>
        public bool FindScore(ScoreHistory record)
        {
            return record.Rank == Difficulty && record.MyPlaneFullName == PlaneFullName;
        }

        /// <summary>The record of this stage for this run's rank and plane.</summary>
        public bool FindStageHistory(StageHistory record)
        {
            return record.Rank == Difficulty && record.MyPlaneFullName == PlaneFullName && record.StageName == CurrentStageName;
        }

        /// <summary>After a pause, puts the music back in step with the stage clock.</summary>
        public void TimeSycn()
        {
            BGMPlayer.Instance.ReLocate((TimeMain - BGMPlayer.Instance.StartTick) * 44100 / 60);
        }

        /// <summary>
        /// Starts the replay's header for a run that begins on startStage: the player, the date,
        /// the plane as it starts and where its keys begin.
        /// </summary>
        public void SetReplayInfo(string startStage)
        {
            DateTime now = DateTime.Now;
            RepInfo = new ReplayInfo
            {
                PlayerName = Environment.UserName,
                Date = now.ToString("yy/MM/dd"),
                Time = now.ToString("HH:mm"),
                MyPlaneName = MyPlane.Name,
                WeaponType = MyPlane.WeaponType,
                StartStage = startStage,
                Rank = Difficulty,
                Lang = StageLang,
                Seed = Seed,
            };
            RepInfo.MyPlaneData.Add(PlaneData());
        }

        /// <summary>The plane as a replay keeps it, now.</summary>
        public ReplayPlaneData PlaneData()
        {
            return new ReplayPlaneData
            {
                PosX = MyPlane.GamePosition.x,
                PosY = MyPlane.GamePosition.y,
                Life = MyPlane.Life,
                Spell = MyPlane.Spell,
                Power = MyPlane.Power,
                Score = MyPlane.Score,
                Graze = MyPlane.Graze,
                BluePoint = MyPlane.BluePoint,
                NextBluePoint = MyPlane.NextBluePoint,
                GreenPoint = MyPlane.GreenPoint,
                NextGreenPoint = MyPlane.NextGreenPoint,
                RepAITime = MyPlane.RepAITime,
                DataPosition = GlobalDataPackage.Rep == null ? 0 : GlobalDataPackage.Rep.DataPosition,
            };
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
                {
                    bullet.LifeTime = 0;
                }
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
