/*
 * Scripts a single-phase boss spell. Ctrl1 opens a spell with SpellTime 5370 and plays dialogue at
 * Time 149. It charges energy and turns on the back fire and warp effects at 151. At Time 220 it
 * switches the music, zeroes TimeTotal and launches four barrage controllers together. After Time
 * 4440 it adds RandomMove. Ctrl runs the base logic and, 60 steps before LifeTime, grants
 * achievements and a clear bonus built from the player's lives and graze. During replays,
 * BGMRelocate re-seeks the music from TimeTotal.
 */
using Barrage;
using Shooting.Planes.Bullet;
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Steamworks;
using UnityEngine;
using System;

namespace Shooting
{
    internal class BossChinchillaA7 : BossChinchilla
    {
        /// <summary>
        /// Key_minus as seen on the previous BGMRelocate call, kept so a release can be detected.
        /// </summary>
        private bool lastMinus;

        public override void Init()
        {
            base.Init();
            SpellcardHP = 0;
        }

        protected override void Ctrl1()
        {
            if (!OnSpell)
            {
                OnSpell = true;
                // 89 * 60 + 30 = 5370.
                SpellTime = 89 * 60 + 30;
            }

            Armon = 0.838f;
            if (Time == 1) DestPoint = PointConvert2Vector2(BoundRect.width / 2, 126);
            else if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("A7_1.sry");
                Time++;
            }
            else if (Time == 151)
            {
                BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new Color(0.94f, 0.94f, 0.5f);
            }

            else if (Time > 200)
                MoveUpDown(120);
            // This runs in the same call as the Time 151 branch above, so the charge effect and
            // sound begin together with the back fire.
            if (Time == 151)
            {
                ObjectManager.Instance.Generate_EnergyCharge(new Color(1, 1, 0, 1), GamePosition);
                SoundManager.Instance.SoundPlay("se_ch02.wav");
            }

            if (Time == 220)
            {
                // TimeMain is pinned to 220, and TimeTotal is zeroed alongside the BGM change.
                // This makes BGMRelocate's seek position count from this moment.
                TimeMain = 220;
                var timeStart = 0;
                Time += timeStart;
                BGMPlayer.Instance.ChangeBGM("BGM\\snowsnow", 0, 0, 0, 1);
                TimeTotal = 0;
                var addString = "UserBarrage\\A\\A-7\\01.brg";
                var cs = StageData.LoadCS(addString);
                var cscontroller = ObjectManager.Instance.Generate_CSController(cs, GamePosition, false, false);
                // Every controller's Time is set to timeStart, so the four barrages start from the
                // same point.
                cscontroller.Time = timeStart;


                addString = "UserBarrage\\A\\A-7\\02.brg";
                cs = StageData.LoadCS(addString);
                cscontroller = ObjectManager.Instance.Generate_CSController(cs, GamePosition, true, false);
                cscontroller.Time = timeStart;

                addString = "UserBarrage\\A\\A-7\\03.brg";
                cs = StageData.LoadCS(addString);
                cscontroller = ObjectManager.Instance.Generate_CSController(cs, GamePosition, false, false);
                cscontroller.Time = timeStart;

                addString = "UserBarrage\\A\\A-7\\04.brg";
                cs = StageData.LoadCS(addString);
                cscontroller = ObjectManager.Instance.Generate_CSController(cs, GamePosition, true, false);
                cscontroller.Time = timeStart;
            }

            // After Time 4440, RandomMove runs in addition to MoveUpDown, which the chain above
            // keeps calling once Time passes 200.
            if (Time > 4440)
            {
                RandomMove(220, 120, 80, 2, new Rect(-100.0f, -120.0f, 200.0f, 40.0f));
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();
            // The equality test fires on a single step, 60 steps before LifeTime.
            if (Time == LifeTime - 60)
            {
                if (!StageData.OnReplay)
                    SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_A7);
                // For example, 3 lives and 500 graze give 600000 + 500000 = 1100000. The bonus
                // shown is 10000000 more than scoreAdd.
                var scoreAdd = MyPlane.Life * 200000 + MyPlane.Graze * 1000;
                if (MyPlane.Life > 7)
                {
                    scoreAdd += 10000000;
                }
                // A LifeTime below 5520 (92 * 60) adds 20000000 and also unlocks the defeat
                // achievement outside replays.
                if (LifeTime < 92 * 60)
                {
                    scoreAdd += 20000000;
                    if (!StageData.OnReplay)
                        SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_A7Defeat);
                }
                ClearBonus_Touhou bonus = UnityEngine.Object.Instantiate(ObjectManager.Instance.StageClearBonus).GetComponent<ClearBonus_Touhou>();
                bonus.Bonus = 10000000 + scoreAdd;
                bonus.MyStart();
            }
        }

        protected override void BGMRelocate()
        {
            if (StageData.OnReplay)
            {
                // Fires when Skip is released, or when Key_minus was held on the last call and is
                // released now.
                if (Input.GetButtonUp("Skip") ||
                    (!GlobalDataPackage.KClass.Key_minus && lastMinus))
                {
                    // Seeks to TimeTotal * 44100 / 60, treating steps as 60 per second and the
                    // music as 44100 samples per second. For example, TimeTotal 600 gives 441000.
                    BGMPlayer.Instance.ReLocate(TimeTotal * 44100 / 60);
                }
                lastMinus = GlobalDataPackage.KClass.Key_minus;
            }
        }
    }
}
