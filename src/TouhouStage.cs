/*
 * Runs a fixed-timeline stage. Awake prepares the shared stage data, the barrage cache, the player
 * plane, the history counters and the replay record. Drama then acts on exact values of
 * StageData.TimeMain: it starts the music at 90, loads route A barrages at 91, spawns a mid boss
 * at 5300 and switches to route B once that boss is gone, shows a warning at 11960 and spawns the
 * final boss 150 frames later. A test start time can jump the clock forward, with the animator and
 * the music seeking to match. During replays, the music can be realigned when a key is released.
 */
using UnityEngine;
using Shooting.Data;

namespace Shooting
{
    public class TouhouStage
        : Stage
    {

        public Animator Anim;
        public GameObject StageTitle;
        /// <summary>
        /// The time at which the BGM starts; it is subtracted from TimeMain whenever the music
        /// position is recomputed.
        /// </summary>
        int MusicOffset = 90;//暂定

        public GameObject BackgroundDestroyer;

        public GameObject Story1;

        /// <summary>
        /// The Key_minus state from the previous replay frame, used to detect its release.
        /// </summary>
        private bool lastMinus;

        public TextAsset textAsset;

        void Awake()
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // Stage data is shared through GlobalDataPackage and created only when no earlier
            // scene left one.
            if (GlobalDataPackage.PresentStageData == null)
            {
                GlobalDataPackage.PresentStageData = new StageDataPackage();
                GlobalDataPackage.PresentStageData.Init();
            }
            StageData = GlobalDataPackage.PresentStageData;
            // The clock restarts on each load, as in Stage.Awake.
            StageData.TimeMain = 0;
            StageName = "St0";
            StageData.CurrentStageName = StageName;
            StageData.Difficulty = DifficultLevel.Extra;
            StageData.GameUnPause();
            Application.targetFrameRate = 600;
            ObjectManager.Instance.GenerateCathe();
            StageData.AI = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<AutoPlane>();
            GlobalDataPackage.CtrlMode = AICtrlMode.PressCBerilCtrl;
            // The cache is filled and checked only while it is empty, so later loads reuse it and
            // keep the earlier BarrageFileChecked value.
            if (GlobalDataPackage.BarrageCathe.Count == 0)
            {
                CheckBarrageFile checker = new CheckBarrageFile();
                checker.LoadTextMD5(textAsset.text);
                GlobalDataPackage.BarrageFileChecked = checker.CheckFolderMD5("UserBarrage\\St0\\");
                //Load Barrage files to memory
                GlobalDataPackage.LoadBarrageCathe("UserBarrage\\St0\\");
                // A count mismatch clears the flag even when every file present matched its hash.
                if (GlobalDataPackage.BarrageCathe.Count != checker.FileCount)
                {
                    GlobalDataPackage.BarrageFileChecked = false;
                }
            }
            // Every cached file is wrapped into stage data; CS_Cathe is cleared first, as Add
            // throws on a path left from an earlier load.
            StageData.ClearCSCathe();
            foreach (var path in GlobalDataPackage.BarrageCathe.Keys)
            {
                CS_Data data = new CS_Data(GlobalDataPackage.BarrageCathe[path], path);
                StageData.CS_Cathe.Add(path, data);
            }
            // Requires an object tagged MyPlane in the scene; ParaInit runs before MyStart.
            StageData.MyPlane = GameObject.FindGameObjectWithTag("MyPlane").GetComponent<Planes.MyPlane.BaseMyPlane>();
            StageData.MyPlane.ParaInit();
            StageData.MyPlane.MyStart();

            GlobalDataPackage.PData = PlayerData_Touhou.LoadORCreate();
            // Find returns the first matching record; FindAll returns every matching score record.
            StageData.C_History = GlobalDataPackage.PData.C_History.Find(StageData.FindClear);
            StageData.S_History = GlobalDataPackage.PData.S_History.FindAll(StageData.FindScore);
            StageData.ST_History = GlobalDataPackage.PData.St_History.Find(StageData.FindStageHistory);

            //回放模式不增加次数
            if (!StageData.OnReplay)
            {
                StageData.C_History.StartTimes++;
                StageData.ST_History.StartTimes++;
            }

            // Assumes FindAll returned at least one score record; an empty list throws here.
            StageData.MyPlane.HiScore = StageData.S_History[0].Score;

            testStartTime = GlobalDataPackage.TestStartTime;

            //回放模式不创建存档文件
            if (!StageData.OnReplay)
            {
                // One Replay is created and then reused by later loads.
                if (GlobalDataPackage.Rep == null)
                {
                    GlobalDataPackage.Rep = new Replay();
                    GlobalDataPackage.Rep.CreatRpy();
                }
                StageData.SetReplayInfo(StageName);
            }
        }

        /// <summary>
        /// Each block tests TimeMain against a fixed frame: equality checks fire on the one
        /// matching frame, range checks on every frame inside the range.
        /// </summary>
        protected override void Drama()
        {
            //特殊流程总控：东方标题，非通常流程
            var timeList = new int[] { 91, 5300, 11960 };

            //初始化：自机Power设为100
            if (StageData.TimeMain == 1)
            {
                StageData.MyPlane.Power = 100;
            }
            //东方幻想乡音频开始
            if (StageData.TimeMain == timeList[0])
            {
                // Test jump: with testStartTime 600, TimeMain becomes 600, the animator seeks to
                // 600/60/1.6667 ≈ 6.0, and the BGM, started at 90, is relocated to
                // (600-90)*44100/60 = 374850.
                if (testStartTime > StageData.TimeMain)
                {
                    StageData.TimeMain = testStartTime;
                    Anim.PlayInFixedTime(string.Empty, 0, testStartTime / 60f / 1.6667f);
                    BGMPlayer.Instance.ReLocate((StageData.TimeMain - MusicOffset) * 44100 / 60);

                }
                // After a jump to 5300 or later, route A is never loaded; the load time passed is
                // 91 in either case.
                if (StageData.TimeMain < timeList[1])
                    StageData.LoadFolderBrg("UserBarrage\\St0\\A\\", timeList[0]);

            }
            //BGM播放
            if (StageData.TimeMain == MusicOffset)
            {
                BGMPlayer.Instance.ChangeBGMPrefabs("Stage00");
                Instantiate(ObjectManager.Instance.MusicName).GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.GetSprite("BGM_Name_1");
            }//东方幻想乡1.东方怪绮谈


            //东方标题：关卡标题
            if (StageData.TimeMain == 1404)
            {
                StageTitle.SetActive(true);

            }
            //东方标题：东方中BOSS

            //------------

            if (timeList[1] == StageData.TimeMain)
            {
                // Bullets are cleared before the mid boss spawns.
                StageData.RemoveBullets();
                BaseBoss boss1 = Instantiate(MidBoss);
                boss1.MyStart();

            }
            else if (StageData.TimeMain > timeList[1] && RoadState == RoadFlag.A && StageData.Boss == null)
            {
                // Changing RoadState makes this branch run once; it waits until StageData.Boss is
                // null after 5300.
                RoadState = RoadFlag.B;
                StageData.LoadFolderBrg("UserBarrage\\St0\\B\\", timeList[0]);
            }

            //------------
            //Boss出现预告
            if (timeList[2] == StageData.TimeMain)
            {
                // The warning comes at 11960; the final boss follows at 12110.
                ObjectManager.Instance.GenerateBossAppear(new Vector2(0, -96f));
            }
            //东方标题：远古战场东方Boss
            if (timeList[2] + 150 == StageData.TimeMain)
            {
                // At 12110 the background destroyer is enabled, bullets are cleared, the boss is
                // started and the story object is generated from Story1.
                BackgroundDestroyer.SetActive(true);
                StageData.RemoveBullets();
                BaseBoss endBoss = Instantiate(FinalBoss);
                endBoss.MyStart();
                ObjectManager.Instance.Generate_Story(Story1, "TouhouStory0.sry");
            }
            if (timeList[2] + 150 > StageData.TimeMain && StageData.OnReplay)
            {
                // A release of Skip, or a falling edge of Key_minus (held last frame, not now),
                // realigns the music with the current TimeMain.
                if (Input.GetButtonUp("Skip")
                    ||
                (!GlobalDataPackage.KClass.Key_minus && lastMinus))
                {
                    BGMPlayer.Instance.ReLocate((StageData.TimeMain - MusicOffset) * 44100 / 60);
                }
                // Updated only inside this replay window, so the edge is tracked only while the
                // window is open.
                lastMinus = GlobalDataPackage.KClass.Key_minus;
            }
        }
    }
}
