/*
 * Runs the A practice stages. Awake sets up the shared stage data at Normal difficulty and takes
 * the stage name from StageSelectData, using A-2 when none was chosen. It then fills the barrage
 * cache, loads the player's records and prepares a replay. The Drama override sets lives and music
 * at tick 2 and starts the boss that matches the name at tick 10. The barrage cache, records and
 * replay live in GlobalDataPackage and outlast the scene, while the per-stage copy in CS_Cathe is
 * rebuilt on every load.
 */
using Shooting.Data;
using Shooting.Planes.BossA;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Shooting
{
    public class StageA : Stage
    {
        public GameObject BackgroundDestroyer;
        public TextAsset textAsset;
        public GameObject StageBoss;
        public MySprite SP;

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
            StageName = "A-2";
            // An empty selection keeps the default A-2.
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

            // The folder is read only when the shared cache is empty, so a cache filled by an
            // earlier load is reused as it is. No checksum is run here, so the files are marked
            // unchecked.
            if (GlobalDataPackage.BarrageCathe.Count == 0)
            {
                GlobalDataPackage.LoadBarrageCathe("UserBarrage\\A\\");
                GlobalDataPackage.BarrageFileChecked = false;
            }

            // Cleared before the loop because Dictionary.Add throws on a file name already present
            // from an earlier load.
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
            // C_History and ST_History each take the first record for Normal and MistyZ, and
            // ST_History must also match the stage name. S_History keeps every match.
            StageData.C_History = GlobalDataPackage.PData.C_History.Find(x =>
                x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString());
            StageData.S_History = GlobalDataPackage.PData.S_History.FindAll(x =>
                x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString());
            StageData.ST_History = GlobalDataPackage.PData.St_History.Find(x =>
                x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == MyPlaneFullName.MistyZ.ToString() &&
                x.StageName == StageName);

            // Start counts go up only during live play, never while a replay is watched.
            if (!StageData.OnReplay)
            {
                StageData.C_History.StartTimes++;
                StageData.ST_History.StartTimes++;
            }

            // The high score comes from the first matching score record, so S_History needs at
            // least one entry.
            StageData.MyPlane.HiScore = StageData.S_History[0].Score;
            testStartTime = GlobalDataPackage.TestStartTime;

            //### 制作录像数据 ###
            if (!StageData.OnReplay)
            {
                // An existing replay object is kept; SetReplayInfo then records this stage's name
                // in it.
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
            //自机状态设置
            StageData.MyPlane.Spell = 0;

            //BGM设置
            if (StageData.TimeMain == 2)
            {
                // Life is set to 8 only once, at tick 2. Spell is zeroed on every tick above, so
                // it stays at 0 for the whole stage.
                StageData.MyPlane.Life = 8;
                // A-7 keeps whatever music is already playing and shows no title. Every other A
                // stage switches to the same track and title sprite, and only A-2 also turns on
                // SP.
                if (StageName != "A-7")
                {
                    BGMPlayer.Instance.ChangeBGMPrefabs("snowsnow");
                    var m = Instantiate(ObjectManager.Instance.MusicName);
                    var s = m.GetComponent<SpriteRenderer>();
                    s.sprite = SpriteManager.Instance.GetSprite("BGM_Name_0");
                }

                if (StageName == "A-2")
                {
                    SP.enabled = true;
                }
            }

            if (StageData.TimeMain == 10)
            {
                // The boss class is chosen by stage name and added to a copy of StageBoss. A name
                // outside A-1 to A-7 adds none and leaves FinalBoss as it was, and that object
                // then gets MyStart.
                switch (StageName)
                {
                    case "A-1":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaA1>();
                        break;
                    case "A-2":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaA2>();
                        break;
                    case "A-3":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaA3>();
                        break;
                    case "A-4":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaA4>();
                        break;
                    case "A-5":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaA5>();
                        break;
                    case "A-6":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaA6>();
                        break;
                    case "A-7":
                        FinalBoss = Instantiate(StageBoss).AddComponent<BossChinchillaA7>();
                        break;
                    default:
                        break;
                }

                FinalBoss.MyStart();
            }
        }
    }
}
