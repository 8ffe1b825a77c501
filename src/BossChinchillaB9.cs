/*
 * Final Chinchilla variant for B9: a long script keyed to the boss's Time. At tick 220 it swaps
 * the music, resets TimeTotal and spawns a bound emitter, a dedicated shooter and five barrage
 * files at once. It then bobs, later drifts to x = 0 while the interface fades. Ctrl grants the
 * score bonus and achievements 60 ticks before LifeTime. GiveEndEffect sends a non-replay clear
 * with no recorded clears to the Staff state. BGMRelocate resyncs the music during replays when
 * the player skips.
 */
using System;

namespace Shooting
{
    //B9

    class BossChinchillaB9 : BossChinchilla
    {
        /// <summary>
        /// Key_minus as seen on the previous BGMRelocate call, used to detect the key being
        /// released.
        /// </summary>
        private bool lastMinus;

        public BossChinchillaB9()
            : base()
        {

        }

        public override void Init()
        {
            base.Init();
            GamePosition = PointConvert2Vector2(130, -50);
            DestPoint = PointConvert2Vector2(BoundRect.width / 2, 146);
            Life = 1;
            SpellcardHP = 0;
        }

        protected override void Ctrl1()
        {
            if (!OnSpell)
            {
                OnSpell = true;
                SpellTime = 6690;
            }
            Armon = 0.85f;
            if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("B9.sry");
                DestPoint = PointConvert2Vector2(BoundRect.width / 2, 134);
                Time++;
            }
            else if (Time == 151)
            {
                BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new UnityEngine.Color(0.94f, 0.94f, 0.5f);
            }
            else if (Time > 200 && Time < 200 + 2894)
            {
                // Bobs only between ticks 201 and 3093. From 3094 the boss holds still until the
                // 4628–5271 window below.
                MoveUpDown(89);
            }

            // After tick 3205 the interface fades by 2 per tick until it is no longer above 220.
            // From 255, for example, it goes 253, 251 … 221, 219 and stops at 219.
            if (Time > 200 + 3005 && StageData.InterfaceTrans > 220)
            {
                StageData.InterfaceTrans -= 2;
            }

            if (Time == 4579)
            {
                // Keeps the current y and sends the boss to x = 0.
                DestPoint = new UnityEngine.Vector2(0, GamePosition.y);
            }
            //移動
            if (4627 < Time && Time < 5072 + 200)
            {
                MoveUpDown(89);
            }

            // The whole main sequence is spawned in this single tick. Every emitter and the
            // shooter start with Time = timeStart, so they run in step with each other.
            if (Time == 200 + 20)
            {
                int timeStart = 0;

                // timeStart is an offset added to Time and to every emitter's start time. While it
                // stays 0, nothing is shifted.
                Time = Time + timeStart - 0;

                //曲再生
                BGMPlayer.Instance.ChangeBGMPrefabs("卡农");
                {
                    UnityEngine.GameObject m = ObjectManager.Instance.MusicName;
                    UnityEngine.GameObject music = UnityEngine.Object.Instantiate(m);
                    music.GetComponent<UnityEngine.SpriteRenderer>().sprite = SpriteManager.Instance.GetSprite("BGM_Name_2");
                }
                // TimeTotal restarts at 0 together with the new track. That makes BGMRelocate's
                // TimeTotal * 44100 / 60 a sample offset from the start of this track.
                TimeTotal = 0;
                {
                    CS_Data cs = StageData.LoadCS("UserBarrage\\B\\B-9\\00.brg");
                    Shooting.Planes.CS.CSEmitterController emi = ObjectManager.Instance.Generate_CSController(cs, GamePosition, undispear: false);
                    // The 00 emitter is stepped once immediately, before EnemyPlaneList[1] is
                    // bound and has timeStart added to its Time.
                    emi.Ctrl();
                    SetBinding(EnemyPlaneList[1], true);
                    emi.Time = timeStart - 0;
                    EnemyPlaneList[1].Time += timeStart;
                }
                {
                    //弾幕開始
                    Shooting.Planes.BossA.Boss_ChinchillaShootB9 shooter = UnityEngine.Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Shooting.Planes.BossA.Boss_ChinchillaShootB9>();
                    shooter.MyStart();
                    shooter.Time = timeStart - 0;
                }

                //前半配置
                for (int i = 1; i <= 3; i++)
                {
                    // Concatenating the int 0 and then i builds two-digit names, e.g. i = 2 gives
                    // 02.brg. The names only stay two digits while i is at most 9.
                    string filename = "UserBarrage\\B\\B-9\\" + 0 + i + ".brg";
                    CS_Data cs = StageData.LoadCS(filename);
                    Shooting.Planes.CS.CSEmitterController emi = ObjectManager.Instance.Generate_CSController(cs, GamePosition, undispear: false);
                    emi.Time = timeStart - 0;
                }
                //最後尾
                {
                    string filename = "UserBarrage\\B\\B-9\\04.brg";
                    CS_Data cs = StageData.LoadCS(filename);
                    // Unlike the three above, 04 is created with the third argument true, the same
                    // value B7 and B8 pass.
                    Shooting.Planes.CS.CSEmitterController emi = ObjectManager.Instance.Generate_CSController(cs, GamePosition, true);
                    emi.Time = timeStart - 0;
                }
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();

            // Fires once, 60 ticks before LifeTime, after base.Ctrl has run.
            if (Time == LifeTime - 60)
            {
                if (!StageData.OnReplay)
                {
                    SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_B9);
                }
                // Base bonus from lives and graze. For example, 3 lives and 500 graze give 600000
                // + 500000 = 1100000.
                int bonus_point = MyPlane.Life * 200000 + MyPlane.Graze * 1000;
                if (MyPlane.Life > 1)
                {
                    bonus_point += 20000000; //特典
                    if (!StageData.OnReplay)
                    {
                        SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_B9NM);
                    }
                }

                // LifeTime is 100000 from Init. In this file it is lowered only by GiveEndEffect's
                // first branch, to Time + 150, so this extra bonus needs that branch to have run
                // before Time 6690. The Perfect achievement also needs more than one life.
                if (LifeTime < 200 + 6640)
                {
                    bonus_point += 20000000; //特典2
                    if (MyPlane.Life > 1)
                    {
                        if (!StageData.OnReplay)
                        {
                            SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_B9Perfect);
                        }
                    }
                }

                Shooting.Planes.Effect.ClearBonus_Touhou bonus = UnityEngine.Object.Instantiate(ObjectManager.Instance.StageClearBonus).GetComponent<Shooting.Planes.Effect.ClearBonus_Touhou>();
                // Adds a flat 10000000. For example, 3 lives, 500 graze and both extras give
                // 10000000 + 1100000 + 40000000 = 51100000.
                bonus.Bonus = 10000000 + bonus_point;
                bonus.MyStart();
            }
        }

        public override void GiveEndEffect()
        {
            // The binding is released before either end path runs.
            SetBinding(null, true);
            // In this document ClearTimes is incremented in BossChinchilla's end callback. This
            // branch goes to the Staff state instead of the game-set menu and does not call the
            // base.
            if (StageData.ST_History.ClearTimes <= 0 && !StageData.OnReplay)
            {
                ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                WarpController.WarpEnabled = false;
                WarpController.WarpColor = new UnityEngine.Color(1, 1, 1);
                // The boss lasts 150 more ticks. This new LifeTime is also what Ctrl's
                // 60-ticks-before check and the bonus test compare against.
                LifeTime = Time + 150;
                Region = 0;
                StageData.OnPractice = false;
                ObjectManager.Instance.Generate_EndBoss(new MyColor(255, 255, 0).ToUnityColor(), new MyColor(255, 0, 0).ToUnityColor(), new Shooting.Planes.Effect.EndBoss.EndActionCallBack(() =>
                {
                    #region
                    StageSelectData.StageName = string.Empty;
                    Shooting.Planes.Effect.EndStage end = UnityEngine.Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Shooting.Planes.Effect.EndStage>();
                    end.NextState = "Staff";
                    end.NextInit = false;
                    end.MyStart();
                    #endregion
                }
                ));
            }
            else
            {
                base.GiveEndEffect();
            }
        }

        protected override void BGMRelocate()
        {
            if (StageData.OnReplay)
            {
                // Fires when Skip is released, or on the tick where Key_minus goes from true to
                // false. It jumps the music to TimeTotal * 44100 / 60 samples, e.g. TimeTotal 600
                // gives 441000.
                if (UnityEngine.Input.GetButtonUp("Skip") || (GlobalDataPackage.KClass.Key_minus == false && lastMinus == true))
                {
                    BGMPlayer.Instance.ReLocate(TimeTotal * 44100 / 60);
                }
                // Updated after the check, so the next call compares against this call's state.
                lastMinus = GlobalDataPackage.KClass.Key_minus;
            }
        }
    }
}
