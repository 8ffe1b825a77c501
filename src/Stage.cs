/*
 * Runs one stage scene. Awake binds the scene to the StageDataPackage shared through
 * GlobalDataPackage, resets its clock and starts the player plane. FixedUpdate then drives each
 * tick: it first reads pause input and joystick loss, and when either fires it opens the pause
 * menu and stops there. Otherwise it sets the time scale for replay speed and slow mode, lets
 * StageData.UpdateData advance the shared state, and calls Drama. Drama is the virtual hook where
 * a stage fires its scripted events at set TimeMain values; subclasses override it and supply
 * their own Awake.
 */
using System;
using Shooting.Data;
using Shooting.Planes.BossA;
using Shooting.Planes.BossStory;
using Shooting.Planes.MyPlane;
using Shooting.Planes.Story;
using StoryData;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting
{
    /// <summary>关卡基类</summary>
    [SerializeField]
    public class Stage : MonoBehaviour
    {
        /// <summary>存储目前得分 </summary>
        protected StageDataPackage StageData;

        /// <summary>存储目前关卡 </summary>
        protected string StageName;

        /// <summary>开始时间</summary>
        [SerializeField]
        protected int testStartTime = 0;

        /// <summary>中BOSS </summary>
        [SerializeField]
        protected BaseBoss MidBoss;

        /// <summary>中BOSS </summary>
        [SerializeField]
        protected BaseBoss MidBoss2;

        /// <summary>后嗣者 </summary>
        [SerializeField]
        protected BaseBoss FinalBoss;

        protected RoadFlag RoadState;

        /// <summary>
        /// -1 means there is no reading yet, so the first reading after a load or a pause cannot
        /// count as a change. Otherwise it holds 1 when the first joystick name is empty and 0 when
        /// it is not.
        /// </summary>
        private int LastJoyStickState = -1;

        /// <summary>Whether Pause was held on the last tick.</summary>
        private bool LastPauseHeld;

        private void Awake()
        {
            // Created only when no earlier scene left one, so stage data carries over between
            // scenes.
            if (GlobalDataPackage.PresentStageData == null)
            {
                GlobalDataPackage.PresentStageData = new StageDataPackage();
                GlobalDataPackage.PresentStageData.Init();
            }

            StageData = GlobalDataPackage.PresentStageData;
            StageData.TimeMain = 0;
            StageData.VibrateStop();
            StageData.Difficulty = DifficultLevel.Hard;
            StageData.GameUnPause();
            Application.targetFrameRate = 600;
            ObjectManager.Instance.GenerateCathe();
            StageData.AI = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<AutoPlane>();
            // The plane handed over by the menu, or else the scene's own.
            if (StageData.MyPlane == null)
            {
                StageData.MyPlane = GameObject.FindGameObjectWithTag("MyPlane").GetComponent<BaseMyPlane>();
            }
            StageData.MyPlane.ParaInit();
            StageData.MyPlane.MyStart();
            StageName = "STG";
            StageData.CurrentStageName = StageName;
        }

        protected void FixedUpdate()
        {
            //摇杆时更新
            int JoyStickState = CheckJoyStickLosed() ? 1 : 0;
            // A press is read as Pause held now and not on the last tick: a button-down lasts one
            // frame, and a tick does not run on every frame.
            bool PauseHeld = Input.GetButton("Pause");
            bool PausePressed = PauseHeld && !LastPauseHeld;
            LastPauseHeld = PauseHeld;

            if (!GlobalDataPackage.OnPause)
            {
                // A joystick state that differs from the last tick's, say 0 then 1, pauses the
                // game just as a pause press does. The reset to -1 keeps that same change from
                // firing again after play resumes.
                if (PausePressed || LastJoyStickState != -1 && LastJoyStickState != JoyStickState)
                {
                    LastJoyStickState = -1;
                    SoundManager.Instance.SoundPlay("se_pause.wav");
                    // && binds tighter than ||, so this reads as (neither SC nor SP) or replaying.
                    // "A-2" gives true; "SC02" or "SP" give false outside a replay and true within
                    // one.
                    bool CanContinue = !StageData.CurrentStageName.Contains("SC") && !(StageData.CurrentStageName.Contains("SP")) || StageData.OnReplay;
                    GlobalDataPackage.PresentStageData.GamePause(CanContinue);
                    Instantiate(ObjectManager.Instance.PauseMenu);
                    return;
                }
            }
            // This also runs while paused, so the state keeps tracking and resuming never compares
            // against a stale value.
            LastJoyStickState = JoyStickState;

            if (GlobalDataPackage.OnPause)
            {
                return;
            }
            // Reset on every tick so the replay speeds and the slow-mode halving below start from
            // 1 and never compound across ticks.
            Time.timeScale = 1.0f;

            //重播控制
            if (StageData.OnReplay)
            {
                //快进
                if (!GlobalDataPackage.OnPause)
                {
                    if (GlobalDataPackage.KClass.Key_minus)
                    {
                        Time.timeScale = 0.25f;
                    }
                    else if (GlobalDataPackage.KClass.Key_plus)
                    {
                        Time.timeScale = 6f;
                    }
                    else
                    {
                        Time.timeScale = 1.0f;
                        BGMPlayer.Instance.Pitch = 1.0f;
                    }
                }
                else
                {
                    Time.timeScale = 0.0f;
                }
            }
            //慢速
            if (StageData.SlowMode > 0)
            {
                // Slow mode halves whatever scale the replay branch chose. For example, SlowMode 5
                // gives three halved ticks (5, 3, 1), and a 6x replay runs at 3x during them.
                StageData.SlowMode -= 2;
                Time.timeScale /= 2f;
            }

            StageData.UpdateData();

            Drama();
        }

        private void OnApplicationFocus(bool focus)
        {
            if (!focus && !GlobalDataPackage.OnPause)
            {
                SoundManager.Instance.SoundPlay("se_pause.wav");
                StageData.GamePause(true);
                Instantiate(ObjectManager.Instance.PauseMenu);
            }
        }

        /// <summary>戏剧性操作</summary>
        protected virtual void Drama()
        {
            int[] StageOpenPointList =
            {
                100,
                200,
                5043
            };

            // A test start value above 2 makes the clock jump ahead at tick 2. The barrage folder
            // is then loaded only if the jump lands before 5043, the tick of the boss entrance.
            if (StageData.TimeMain == 2)
            {
                //开始时间设置（用于ST、SC测试）
                if (testStartTime > StageData.TimeMain)
                {
                    StageData.TimeMain = testStartTime;
                }
                //加载自奏弾幕
                if (StageData.TimeMain < StageOpenPointList[2])
                {
                    string AI_BarrageFolder = "UserBarrage\\";
                    StageData.LoadStageMBG(AI_BarrageFolder + "St05\\A\\", true);
                }
            }

            if (StageData.TimeMain == 3)
            {
                BGMPlayer.Instance.ChangeBGMPrefabs("Stage05");
            }

            if (StageOpenPointList[2] == StageData.TimeMain)
            {
                ObjectManager.Instance.GenerateBossAppear(new Vector3(0f, -96f));
            }

            // 150 ticks after the entrance (tick 5193), the bullets are cleared, a copy of the
            // FinalBoss prefab is started and a story object is attached.
            if (StageOpenPointList[2] + 150 == StageData.TimeMain)
            {
                StageData.RemoveBullets();
                var FinalBoss_Temp = Instantiate(FinalBoss);
                FinalBoss_Temp.MyStart();
                var Story_Temp = ObjectManager.Instance.Generate_Story("FrenioTest.sry");
                Story_Temp.gameObject.AddComponent<StoryAction05_01>();
            }

            if (StageData.TimeMain > 3 && StageData.TimeMain < StageOpenPointList[2])
            {
                // Between ticks 3 and 5043 the music is repositioned every 89 ticks, at 10, 99,
                // 188 and so on. At tick 99 the argument is (99 - 3) * 44100 / 60 = 70560.
                if (StageData.TimeMain % 89 == 10)
                {
                    BGMPlayer.Instance.ReLocate((StageData.TimeMain - 3) * 44100 / 60);
                }
            }
        }

        /// <summary>检查摇杆是否连接</summary>
        private bool CheckJoyStickLosed()
        {
            var joyStickNames = Input.GetJoystickNames();
            // Returns true only when the list is non-empty and its first name is empty. A null or
            // empty list gives false, as does a named first controller.
            if (joyStickNames != null && joyStickNames.Length > 0 && joyStickNames[0].Length == 0)
            {
                return true;
            }

            return false;
        }
    }
}
