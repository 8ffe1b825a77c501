/*
 * Runs the endurance mode. Awake hides and locks the cursor and sets Extra difficulty under the
 * stage name SP. It verifies and loads the St0 barrage folder when the shared cache is empty,
 * rebuilds CS_Cathe, then loads the player's records and the replay. Drama starts the player with
 * no lives at tick 1 and spawns the boss at tick 20. Once Life falls below zero, it scores the run
 * by elapsed ticks and saves and uploads any new best. Because the name is SP, Stage's pause menu
 * will not allow continuing outside replays.
 */
using Shooting.Data;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Shooting
{
    public class StageEndurance : Stage
    {
        public Animator Anim;
        public GameObject BackgroundDestroyer;
        public TextAsset textAsset;
        public GameObject HightestRecord;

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
            StageName = "SP";
            StageData.CurrentStageName = StageName;
            StageData.Difficulty = DifficultLevel.Extra;
            StageData.OnPractice = true;
            StageData.GameUnPause();
            Application.targetFrameRate = 600;
            ObjectManager.Instance.GenerateCathe();
            StageData.AI = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<AutoPlane>();

            GlobalDataPackage.CtrlMode = AICtrlMode.PressCBerilCtrl;
            // On a first load, the MD5 list from textAsset is checked against the folder before
            // loading. The folder counts as checked only if that check passes and the loaded file
            // count equals the list's FileCount; for example, 12 listed but 11 loaded gives false.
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

            // Cleared first, as in the A and B stages, because Dictionary.Add throws on a file name
            // left from an earlier load.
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
            // FindClear and FindScore are StageData's own predicates, so the records match
            // whatever they test. No stage record is used in this mode.
            StageData.C_History = GlobalDataPackage.PData.C_History.Find(StageData.FindClear);
            StageData.S_History = GlobalDataPackage.PData.S_History.FindAll(StageData.FindScore);
            
            if (!StageData.OnReplay)
            {
                StageData.C_History.StartTimes++;
            }

            // The high score is read from the first matching score record, so that list needs an
            // entry.
            StageData.MyPlane.HiScore = StageData.S_History[0].Score;
            testStartTime = GlobalDataPackage.TestStartTime;

            //### 制作录像数据 ###
            if (!StageData.OnReplay)
            {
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
                // Life starts at 0, so the run is scored as soon as Life drops below zero.
                StageData.MyPlane.Life = 0;
                StageData.MyPlane.Spell = 0;
                StageData.MyPlane.Power = 400;
                Anim.PlayInFixedTime(string.Empty, 0, 119.59761f);

                // The music restarts only if Boss00 is not already playing, so a reload with
                // Boss00 still playing keeps the track and shows no title.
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
                BackgroundDestroyer.SetActive(true);
                var FinalBoss_Temp = Instantiate(FinalBoss);
                FinalBoss_Temp.MyStart();
            }

            if (StageData.MyPlane.Life < 0)
            {
                // The score is TimeMain minus 240, floored at 0. For example, Life below zero at
                // TimeMain 1000 scores 760, and at TimeMain 100 scores 0.
                int NewTimeMain = StageData.TimeMain - 240;
                NewTimeMain = NewTimeMain < 0 ? 0 : NewTimeMain;
                // A better score is stored in PData.AITime, announced, and uploaded when Steam is
                // initialised. Since AITime then equals the score, later ticks fire only for a
                // larger value.
                if (NewTimeMain > GlobalDataPackage.PData.AITime)
                {
                    GlobalDataPackage.PData.AITime = NewTimeMain;
                    HightestRecord.SetActive(true);
                    SoundManager.Instance.SoundPlay("se_cardget.wav");
                    if (SteamManager.Initialized)
                    {
                        SteamManager.Instance.SteamLeaderBoard_SP.CheckAndUploadFrameNums(NewTimeMain, null);
                    }
                }
            }
        }
    }
}
