/*
 * Runs spell card practice. Like the endurance stage, Awake locks the cursor and sets Extra
 * difficulty, and it takes the card name from SCPracticeData, using SC02 when none is given. It
 * verifies and loads the St0 barrage folder, rebuilds CS_Cathe, and loads records and the replay.
 * Drama prepares the player at tick 1, spawns the boss and sets its time and health for the card
 * at tick 20, and starts the matching spell card at tick 100. Because the name contains SC,
 * Stage's pause menu will not allow continuing outside replays.
 */
using Shooting.Data;
using Shooting.Planes.BossStory;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Shooting
{
    public class StageSCPractice : Stage
    {
        public Animator Anim;
        public GameObject BackgroundDestroyer;
        public TextAsset textAsset;

        private void Awake()
        {
            //鼠标图标
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            
            //初始化

            if (GlobalDataPackage.PresentStageData == null)
            {
                GlobalDataPackage.PresentStageData = new StageDataPackage();
                GlobalDataPackage.PresentStageData.Init();
            }

            StageData = GlobalDataPackage.PresentStageData;
            // The clock restarts on each load, as in Stage.Awake.
            StageData.TimeMain = 0;
            StageName = "SC02";
            // An empty selection keeps SC02.
            if (SCPracticeData.StageName != string.Empty)
            {
                StageName = SCPracticeData.StageName;
            }
            StageData.CurrentStageName = StageName;
            StageData.Difficulty = DifficultLevel.Extra;
            StageData.OnPractice = true;
            StageData.GameUnPause();

            Application.targetFrameRate = 600;
            ObjectManager.Instance.GenerateCathe();
            StageData.AI = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<AutoPlane>();
            GlobalDataPackage.CtrlMode = AICtrlMode.PressCBerilCtrl;

            // The cache is filled only when empty. It is marked checked only when the MD5 list
            // matches the folder and the loaded count equals its FileCount; for example, 10 listed
            // files but 9 loaded gives false.
            if (GlobalDataPackage.BarrageCathe.Count == 0)
            {
                CheckBarrageFile filecheck = new CheckBarrageFile();
                filecheck.LoadTextMD5(textAsset.text);
                GlobalDataPackage.BarrageFileChecked = filecheck.CheckFolderMD5("UserBarrage\\St0\\");
                GlobalDataPackage.LoadBarrageCathe("UserBarrage\\St0\\");
                if (GlobalDataPackage.BarrageCathe.Count != filecheck.FileCount)
                {
                    GlobalDataPackage.BarrageFileChecked = false;
                }
            }

            // Cleared first, because Dictionary.Add throws on a file name left from an earlier load.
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
            // The records come from StageData's own predicates. Only the clear record's start
            // count is raised, and no per-stage record is read.
            StageData.C_History = GlobalDataPackage.PData.C_History.Find(StageData.FindClear);
            StageData.S_History = GlobalDataPackage.PData.S_History.FindAll(StageData.FindScore);

            if (!StageData.OnReplay)
            {
                StageData.C_History.StartTimes++;
            }

            // The high score is the first matching score record's score, so at least one record
            // must match.
            StageData.MyPlane.HiScore = StageData.S_History[0].Score;
            testStartTime = GlobalDataPackage.TestStartTime;

            //### 制作录像数据 ###
            if (!StageData.OnReplay)
            {
                // A replay object made by an earlier load is reused; SetReplayInfo tags it with
                // this card name.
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
            if (StageData.TimeMain == 1)
            {
                // Tick 1 sets Life 0, Spell 0 and Power 400, and jumps the animator to 119.59761
                // seconds on layer 0.
                StageData.MyPlane.Life = 0;
                StageData.MyPlane.Spell = 0;
                StageData.MyPlane.Power = 400;
                Anim.PlayInFixedTime(string.Empty, 0, 119.59761f);

                // The track restarts only if Boss00 is not already playing, so a reload with it
                // playing keeps the music and shows no title.
                if (BGMPlayer.Instance.CurrentMusicName != "Boss00" || !BGMPlayer.Instance.OnPlay)
                {
                    BGMPlayer.Instance.ChangeBGMPrefabs("Boss00");
                    var m = Instantiate(ObjectManager.Instance.MusicName);
                    var s = m.GetComponent<SpriteRenderer>();
                    s.sprite = SpriteManager.Instance.GetSprite("BGM_Name_2");
                }
            }

            if (StageData.TimeMain == 20)
            {
                // A copy of the FinalBoss prefab is started before StageData.Boss is touched, so
                // these values go to whatever Boss StageData holds at that point.
                BackgroundDestroyer.SetActive(true);
                var FinalBoss_Temp = Instantiate(FinalBoss);
                FinalBoss_Temp.MyStart();
                // SC09 gets 3690 and 10000, SC10 gets 8050 and 10000, and any other name gets 2790
                // and 2000 for SpellTime and MaxHP. HealthPoint and SpellcardHP then copy MaxHP,
                // so SC03 starts at 2000 for both.
                switch (StageName)
                {
                    case "SC09":
                        StageData.Boss.SpellTime = 3690;
                        StageData.Boss.MaxHP = 10000;
                        break;
                    case "SC10":
                        StageData.Boss.SpellTime = 8050;
                        StageData.Boss.MaxHP = 10000;
                        break;
                    default:
                        StageData.Boss.SpellTime = 2790;
                        StageData.Boss.MaxHP = 2000;
                        break;
                }
                StageData.Boss.HealthPoint = StageData.Boss.MaxHP;
                StageData.Boss.SpellcardHP = StageData.Boss.MaxHP;
            }

            if (StageData.TimeMain == 100)
            {
                // OnSpell is set for every name. Only SC01 to SC10 each create and start their own
                // spell card object; any other name gets no card.
                StageData.Boss.OnSpell = true;
                switch (StageName)
                {
                    case "SC01":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_01>().MyStart();
                        break;
                    case "SC02":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_02>().MyStart();
                        break;
                    case "SC03":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_03>().MyStart();
                        break;
                    case "SC04":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_04>().MyStart();
                        break;
                    case "SC05":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_05>().MyStart();
                        break;
                    case "SC06":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_06>().MyStart();
                        break;
                    case "SC07":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_07>().MyStart();
                        break;
                    case "SC08":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_08>().MyStart();
                        break;
                    case "SC09":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_09>().MyStart();
                        break;
                    case "SC10":
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_10>().MyStart();
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
