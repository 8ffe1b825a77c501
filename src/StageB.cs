/*
 * Runs the B practice stages the same way as the A stages. Awake sets Normal difficulty and takes
 * the stage name from StageSelectData, using B-9 when none was chosen. It loads the B barrage
 * folder only when the shared cache is empty, rebuilds CS_Cathe, loads the player's records and
 * prepares the replay. Drama sets lives and music at tick 2 and starts the named boss at tick 10.
 * The cache, records and replay live in GlobalDataPackage, so they persist from one load to the
 * next.
 */
using Shooting.Data;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Shooting
{
    public class StageB : Stage
    {
        public GameObject BackgroundDestroyer;
        public TextAsset textAsset;

        public GameObject StageBoss;

        private void Awake()
        {
            if (GlobalDataPackage.PresentStageData == null)
            {
                GlobalDataPackage.PresentStageData = new StageDataPackage();
                GlobalDataPackage.PresentStageData.Init();
            }

            StageData = GlobalDataPackage.PresentStageData;
            // The clock restarts on each load, as in Stage.Awake.
            StageData.TimeMain = 0;
            StageName = "B-9";

            // An empty selection keeps B-9.
            if (StageSelectData.StageName != string.Empty)
            {
                StageName = StageSelectData.StageName;
            }
            StageData.CurrentStageName = StageName;
            StageData.Difficulty = DifficultLevel.Normal;
            StageData.OnPractice = true;
            StageData.GameUnPause();
            Application.targetFrameRate = 600;
            ObjectManager.Instance.GenerateCathe();
            StageData.AI = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<AutoPlane>();

            GlobalDataPackage.CtrlMode = AICtrlMode.PressCBerilCtrl;
            
            // A cache filled by an earlier stage is reused untouched, even one loaded from another
            // folder. A fresh load skips the checksum, so it is flagged unchecked.
            if (GlobalDataPackage.BarrageCathe.Count == 0)
            {
                GlobalDataPackage.LoadBarrageCathe("UserBarrage\\B\\");
                GlobalDataPackage.BarrageFileChecked = false;
            }
            

            // Cleared first because Dictionary.Add throws on a file name left over from an earlier
            // load.
            StageData.ClearCSCathe();
            foreach (string filename in GlobalDataPackage.BarrageCathe.Keys)
            {
                //添加CS_Data
                CS_Data tempData = new CS_Data(GlobalDataPackage.BarrageCathe[filename], filename);

                //拷贝至StageData中，供外部调用
                StageData.CS_Cathe.Add(filename, tempData);
            }

            StageData.MyPlane = GameObject.FindGameObjectWithTag("MyPlane").GetComponent<BaseMyPlane>();
            StageData.MyPlane.ParaInit();
            StageData.MyPlane.MyStart();

            // 数据初始化
            GlobalDataPackage.PData = PlayerData_Touhou.LoadORCreate();
            // Records are matched on Normal and MistyZ, and the stage record also on the name. C
            // and ST take the first match, while S keeps all matches in list order.
            StageData.C_History = GlobalDataPackage.PData.C_History.Find(x => x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString());
            StageData.S_History = GlobalDataPackage.PData.S_History.FindAll(x => x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString());
            StageData.ST_History = GlobalDataPackage.PData.St_History.Find(x => x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString() && x.StageName == StageName);
            
            // Start counts rise only for live play; watching a replay leaves them alone.
            if (!StageData.OnReplay)
            {
                StageData.C_History.StartTimes++;
                StageData.ST_History.StartTimes++;
            }

            // HiScore takes the first matching score record, so at least one must exist.
            StageData.MyPlane.HiScore = StageData.S_History[0].Score;
            testStartTime = GlobalDataPackage.TestStartTime;

            //### 制作录像数据 ###
            if (!StageData.OnReplay)
            {
                // A replay object made by an earlier load is reused; only its stage info is set
                // here.
                if (GlobalDataPackage.Rep == null)
                {
                    GlobalDataPackage.Rep = new Replay();
                    GlobalDataPackage.Rep.CreatRpy();
                }

                StageData.SetReplayInfo(StageName);
            }
        }

        /// <summary>Boss出现</summary>
        protected override void Drama()
        {
            // Zeroed on every tick, so Spell stays 0 for the whole stage.
            StageData.MyPlane.Spell = 0;

            if (StageData.TimeMain == 2)
            {
                // B-9 gets 2 lives and no music change. Every other B stage gets 4 lives, the
                // shape-a track and its title; for example, B-3 at tick 2 has Life 4 and shows
                // BGM_Name_1.
                if (StageName != "B-9")
                {
                    StageData.MyPlane.Life = 4;
                    BGMPlayer.Instance.ChangeBGMPrefabs("shape-a");
                    var m = Instantiate(ObjectManager.Instance.MusicName);
                    var s = m.GetComponent<SpriteRenderer>();
                    s.sprite = SpriteManager.Instance.GetSprite("BGM_Name_1");
                }
                else
                {
                    StageData.MyPlane.Life = 2;
                }
            }

            if (StageData.TimeMain == 10)
            {
                // The boss class is picked by name and added to a copy of StageBoss. A name
                // outside B-1 to B-9 adds nothing and leaves FinalBoss as it was before MyStart.
                switch (StageName)
                {
                    case "B-1":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB1>();
                        break;
                    case "B-2":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB2>();
                        break;
                    case "B-3":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB3>();
                        break;
                    case "B-4":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB4>();
                        break;
                    case "B-5":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB5>();
                        break;
                    case "B-6":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB6>();
                        break;
                    case "B-7":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB7>();
                        break;
                    case "B-8":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB8>();
                        break;
                    case "B-9":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaB9>();
                        break;
                    default:
                        break;
                }
                FinalBoss.MyStart();
            }
        }
    }
}
