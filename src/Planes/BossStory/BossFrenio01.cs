/*
 * Five-phase Frenio fight, with Ctrl5 down to Ctrl1 labelled 1-1 to 1-5. Non-spell parts load
 * difficulty-specific .mbg barrages and wander with RandomMove. Spell parts hand off to a
 * SpellCard05_xx object or spawn patterns directly. Several SpellTime values are computed from
 * TimeTotal so that TimeTotal + SpellTime comes to a fixed tick (3030, 4840, 6970), and
 * BGMRelocate resyncs the music every 80 ticks. GiveEndEffect slows the game, ends the magic
 * circle and, through the EndBoss callback, pays the clear bonus and ends the stage.
 */
using System;
using UnityEngine;

namespace Shooting.Planes.BossStory
{
    public class BossFrenio01 : BossFrenio
    {
        public BossFrenio01()
            : base()
        {

        }
        public override void Init()
        {
            base.Init();
            Velocity = 6;
            SpellTime = 1290;
            // base.Init runs first, so SpellTime 1290 replaces BossFrenio's 990.
            Life = 5;
        }

        //1-1 
        protected override void Ctrl5()
        {
            // In the non-spell part, the Enabled-gated block stages the entrance on TimeTotal
            // ticks. It starts a slow glide at 1, BackFire and charges at 90 and 270, and the warp
            // plus three quick charges at 360–380. The barrage itself is keyed to the phase's own
            // Time.
            if (!OnSpell)
            {
                Armon = 0.2f;
                if (Enabled)
                {
                    if (TimeTotal == 1)
                    {
                        DestPoint = new Vector2(0, BoundRect.yMin + 154);
                        Velocity = 1f;
                    }
                    if (TimeTotal == 90 || TimeTotal == 270)
                    {
                        BackFire.SetActive(true);
                        ObjectManager.Instance.Generate_EnergyCharge(new MyColor(238, 130, 238).ToUnityColor(), Boss.GamePosition);
                        SoundManager.Instance.SoundPlay("se_ch02.wav");
                    }
                    if (TimeTotal == 360 || TimeTotal == 370 || TimeTotal == 380)
                    {
                        WarpController.WarpEnabled = true;
                        WarpController.WarpColorKey = 1;
                        ObjectManager.Instance.Generate_EnergyCharge(new MyColor(238, 130, 238).ToUnityColor(), Boss.GamePosition);
                        SoundManager.Instance.SoundPlay("se_ch02.wav");
                    }
                }
                // Two patterns start together at tick 60. The primary 01 is created with the third
                // argument true; its companion 012 uses the default.
                if (Time == 60)
                {
                    string filename;
                    // Any Difficulty value other than the four named ones uses the Ultra folder.
                    switch (Difficulty)
                    {
                        case DifficultyType.Easy:
                            filename = "UserBarrage\\St05\\FinBoss\\E\\01.mbg";
                            break;
                        case DifficultyType.Normal:
                            filename = "UserBarrage\\St05\\FinBoss\\N\\01.mbg";
                            break;
                        case DifficultyType.Hard:
                            filename = "UserBarrage\\St05\\FinBoss\\H\\01.mbg";
                            break;
                        case DifficultyType.Lunatic:
                            filename = "UserBarrage\\St05\\FinBoss\\L\\01.mbg";
                            break;
                        default:
                            filename = "UserBarrage\\St05\\FinBoss\\Ultra\\01.mbg";
                            break;
                    }
                    CS_Data cs = new CS_Data(filename);

                    ObjectManager.Instance.Generate_CSController(cs, GamePosition, true);
                    switch (Difficulty)
                    {
                        case DifficultyType.Easy:
                            filename = "UserBarrage\\St05\\FinBoss\\E\\012.mbg";
                            break;
                        case DifficultyType.Normal:
                            filename = "UserBarrage\\St05\\FinBoss\\N\\012.mbg";
                            break;
                        case DifficultyType.Hard:
                            filename = "UserBarrage\\St05\\FinBoss\\H\\012.mbg";
                            break;
                        case DifficultyType.Lunatic:
                            filename = "UserBarrage\\St05\\FinBoss\\L\\012.mbg";
                            break;
                        default:
                            filename = "UserBarrage\\St05\\FinBoss\\Ultra\\012.mbg";
                            break;
                    }
                    cs = new CS_Data(filename);

                    ObjectManager.Instance.Generate_CSController(cs, GamePosition);
                }
                if (Time > 600)
                {
                    RandomMove(60, 160, 40, 3.0f, new Rect(-30, -120, 60, 30));
                }
            }
            else
            {
                // Spell part: at its first tick, bullets are cleared and SpellTime is reset to
                // 1230.
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 1230;
                }
                // The window is 80 ticks long and the test is TimeTotal % 80, so one
                // SpellCard05_01 is created if TimeTotal advances with Time.
                if (40 < Time && Time <= 40 + 80)
                {
                    if (TimeTotal % 80 == 0)
                    {
                        Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCard05_01>().MyStart();
                    }
                }
            }
        }
        //1-4
        protected override void Ctrl4()
        {
            if (!OnSpell)
            {
                Armon = -0.2f;
                // Makes TimeTotal + SpellTime = 3030 (3200 - 170). For example, at TimeTotal 1400
                // this gives 1630.
                if (Time == 1) SpellTime = 3200 - TimeTotal - 80 - 90;
                if (Time == 90)
                {
                    DestPoint = new Vector2(0, -120);
                    Velocity = 1f;
                }
                // Same one-shot pattern as above: an 80-tick window paired with TimeTotal % 80.
                if (60 < Time && Time <= 140)
                {
                    if (TimeTotal % 80 == 0)
                    {
                        string filename;
                        switch (Difficulty)
                        {
                            case DifficultyType.Easy:
                                filename = "UserBarrage\\St05\\FinBoss\\E\\02.mbg";
                                break;
                            case DifficultyType.Normal:
                                filename = "UserBarrage\\St05\\FinBoss\\N\\02.mbg";
                                break;
                            case DifficultyType.Hard:
                                filename = "UserBarrage\\St05\\FinBoss\\H\\02.mbg";
                                break;
                            case DifficultyType.Lunatic:
                                filename = "UserBarrage\\St05\\FinBoss\\L\\02.mbg";
                                break;
                            default:
                                filename = "UserBarrage\\St05\\FinBoss\\Ultra\\02.mbg";
                                break;
                        }
                        CS_Data cs = new CS_Data(filename);

                        ObjectManager.Instance.Generate_CSController(cs, GamePosition, true);
                    }
                }
                if (Time > 120)
                {
                    RandomMove(60, 160, 40, 3.0f, new Rect(-30, -120, 60, 30));
                }
            }
            else
            {
                if (Time == 1)
                {
                    Armon = 1;
                    // Makes TimeTotal + SpellTime = 4840, e.g. TimeTotal 3000 gives 1840. The
                    // triggers at 3030 and 3120 below fall inside this span.
                    SpellTime = 3200 - TimeTotal + 1280 + 360;
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                }
                else if (Time == 80 && TimeTotal < 3200 - 170)
                {
                    {
                        // Only spawned if Time 80 comes before TimeTotal 3030. A tick that is both
                        // Time 80 and TimeTotal 3030 fails this test and falls through to the
                        // bullet clear below.
                        string filename;
                        switch (Difficulty)
                        {
                            case DifficultyType.Easy:
                                filename = "UserBarrage\\St05\\FinBoss\\E\\022.mbg";
                                break;
                            case DifficultyType.Normal:
                                filename = "UserBarrage\\St05\\FinBoss\\N\\022.mbg";
                                break;
                            case DifficultyType.Hard:
                                filename = "UserBarrage\\St05\\FinBoss\\H\\022.mbg";
                                break;
                            case DifficultyType.Lunatic:
                                filename = "UserBarrage\\St05\\FinBoss\\L\\022.mbg";
                                break;
                            default:
                                filename = "UserBarrage\\St05\\FinBoss\\Ultra\\022.mbg";
                                break;
                        }
                        CS_Data cs = new CS_Data(filename);

                        ObjectManager.Instance.Generate_CSController(cs, new Vector2(0, -96), true);
                    }
                }
                else if (TimeTotal == 3200 - 170)
                {
                    SoundManager.Instance.SoundPlay("se_tan00.wav");
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                }
                else if (TimeTotal == 3200 - 80)
                {
                    // SpellCard05_04 starts 90 ticks after the bullet clear at 3030.
                    Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCard05_04>().MyStart();
                }
            }
        }
        //1-3
        protected override void Ctrl3()
        {
            if (!OnSpell)
            {
                Armon = 0.2f;
                if (Time == 90)
                {
                    DestPoint = new Vector2(0, -120);
                    Velocity = 1f;
                }
                if (Time == 1) SpellTime = 1350;
                // Fires once in the 81–160 window, on the TimeTotal multiple of 80. It spawns 03
                // with the third argument true and its 032 companion with the default.
                if (80 < Time && Time <= 160)
                {
                    if (TimeTotal % 80 == 0)
                    {
                        string filename;
                        switch (Difficulty)
                        {
                            case DifficultyType.Easy:
                                filename = "UserBarrage\\St05\\FinBoss\\E\\03.mbg";
                                break;
                            case DifficultyType.Normal:
                                filename = "UserBarrage\\St05\\FinBoss\\N\\03.mbg";
                                break;
                            case DifficultyType.Hard:
                                filename = "UserBarrage\\St05\\FinBoss\\H\\03.mbg";
                                break;
                            case DifficultyType.Lunatic:
                                filename = "UserBarrage\\St05\\FinBoss\\L\\03.mbg";
                                break;
                            default:
                                filename = "UserBarrage\\St05\\FinBoss\\Ultra\\03.mbg";
                                break;
                        }
                        CS_Data cs = new CS_Data(filename);

                        ObjectManager.Instance.Generate_CSController(cs, GamePosition, true);
                        switch (Difficulty)
                        {
                            case DifficultyType.Easy:
                                filename = "UserBarrage\\St05\\FinBoss\\E\\032.mbg";
                                break;
                            case DifficultyType.Normal:
                                filename = "UserBarrage\\St05\\FinBoss\\N\\032.mbg";
                                break;
                            case DifficultyType.Hard:
                                filename = "UserBarrage\\St05\\FinBoss\\H\\032.mbg";
                                break;
                            case DifficultyType.Lunatic:
                                filename = "UserBarrage\\St05\\FinBoss\\L\\032.mbg";
                                break;
                            default:
                                filename = "UserBarrage\\St05\\FinBoss\\Ultra\\032.mbg";
                                break;
                        }
                        cs = new CS_Data(filename);

                        ObjectManager.Instance.Generate_CSController(cs, GamePosition);

                    }
                }
                if (Time > 120)
                {
                    RandomMove(60, 160, 40, 3.0f, new Rect(-30, -120, 60, 30));
                }
            }
            else
            {
                if (Time == 1)
                {
                    Armon = 1;
                    // Makes TimeTotal + SpellTime = 6970. The VibrateStart below fires at 6920, 50
                    // ticks earlier.
                    SpellTime = 7060 - TimeTotal - 90;
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                }
                // Three emitters spawn at (0, -96): 04 with the default third argument, then 042
                // and 040 with true.
                if (Time == 40)
                {
                    //5秒側面(左)
                    {
                        string filename;
                        switch (Difficulty)
                        {
                            case DifficultyType.Easy:
                                filename = "UserBarrage\\St05\\FinBoss\\E\\04.mbg";
                                break;
                            case DifficultyType.Normal:
                                filename = "UserBarrage\\St05\\FinBoss\\N\\04.mbg";
                                break;
                            case DifficultyType.Hard:
                                filename = "UserBarrage\\St05\\FinBoss\\H\\04.mbg";
                                break;
                            case DifficultyType.Lunatic:
                                filename = "UserBarrage\\St05\\FinBoss\\L\\04.mbg";
                                break;
                            default:
                                filename = "UserBarrage\\St05\\FinBoss\\Ultra\\04.mbg";
                                break;
                        }
                        CS_Data cs = new CS_Data(filename);

                        Shooting.Planes.CS.CSEmitterController em = ObjectManager.Instance.Generate_CSController(cs, new Vector2(0, -96));
                        // Jumps this emitter's clock to TimeTotal and the other two to TimeTotal +
                        // 10, so their scripts run against the global clock rather than from 0.
                        em.Time = TimeTotal;
                        switch (Difficulty)
                        {
                            case DifficultyType.Easy:
                                filename = "UserBarrage\\St05\\FinBoss\\E\\042.mbg";
                                break;
                            case DifficultyType.Normal:
                                filename = "UserBarrage\\St05\\FinBoss\\N\\042.mbg";
                                break;
                            case DifficultyType.Hard:
                                filename = "UserBarrage\\St05\\FinBoss\\H\\042.mbg";
                                break;
                            case DifficultyType.Lunatic:
                                filename = "UserBarrage\\St05\\FinBoss\\L\\042.mbg";
                                break;
                            default:
                                filename = "UserBarrage\\St05\\FinBoss\\Ultra\\042.mbg";
                                break;
                        }
                        cs = new CS_Data(filename);

                        em = ObjectManager.Instance.Generate_CSController(cs, new Vector2(0, -96), true);
                        em.Time = TimeTotal + 10;
                    }
                    //5秒側面(右)
                    {
                        string filename;
                        switch (Difficulty)
                        {
                            case DifficultyType.Easy:
                                filename = "UserBarrage\\St05\\FinBoss\\E\\040.mbg";
                                break;
                            case DifficultyType.Normal:
                                filename = "UserBarrage\\St05\\FinBoss\\N\\040.mbg";
                                break;
                            case DifficultyType.Hard:
                                filename = "UserBarrage\\St05\\FinBoss\\H\\040.mbg";
                                break;
                            case DifficultyType.Lunatic:
                                filename = "UserBarrage\\St05\\FinBoss\\L\\040.mbg";
                                break;
                            default:
                                filename = "UserBarrage\\St05\\FinBoss\\Ultra\\040.mbg";
                                break;
                        }
                        CS_Data cs = new CS_Data(filename);

                        Shooting.Planes.CS.CSEmitterController em = ObjectManager.Instance.Generate_CSController(cs, new Vector2(0, -96), true);
                        em.Time = TimeTotal + 10;
                    }
                }
            }
            // Sits outside the OnSpell test, so it runs in both parts with speed 2. In the
            // non-spell part after Time 120, it follows the 3.0 call above in the same tick.
            if (Time > 120)
            {
                RandomMove(60, 160, 40, 2f, new Rect(-30, -120, 60, 30));
            }
            // A vibration of 160 starts at TimeTotal 6920, in either part.
            if (TimeTotal == 7060 - 140)
            {
                StageData.VibrateStart(160);
            }
        }
        //1-2
        protected override void Ctrl2()
        {
            // No non-spell attacks here. At Time 1 the phase switches straight into the spell with
            // SpellcardHP at MaxHP and Armon 1, and SpellCard05_02 starts 90 ticks into the spell.
            if (!OnSpell)
            {
                Armon = 0;
                if (Time == 1)
                {
                    SpellTime = 1280;
                    OnSpell = true;
                    SpellcardHP = MaxHP;
                    Armon = 1;
                }
            }
            else
            {
                if (Time == 90)
                {
                    Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCard05_02>().MyStart();
                }
            }
        }
        //1-5
        protected override void Ctrl1()
        {
            // The final phase starts directly as a spell. The boss is sent to (0, -100) at speed
            // 4, bullets are cleared, and SpellCard05_05 is created at tick 150.
            if (Time == 1)
            {
                Boss.DestPoint = new Vector2(0, -100);
                Boss.Velocity = 4f;
                OnSpell = true;
                ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                SpellcardHP = MaxHP;
                Armon = 1;
                SpellTime = 3750;
            }
            else if (Time == 150)
            {
                Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCard05_05>().MyStart();
            }
        }

        //やられ演出
        public override void GiveEndEffect()
        {
            // Slow mode and the magic circle's end effect come before the base defeat effect, and
            // InterfaceTrans is restored to 255 after it.
            StageData.SlowMode = 300;

            // MagicCircle must carry an Effect.MagicCircle component. Otherwise GetComponent
            // returns null and the call throws.
            MagicCircle.GetComponent<Effect.MagicCircle>().GiveEndEffect();
            base.GiveEndEffect();
            StageData.InterfaceTrans = 255;

            StageData.OnPractice = true;
            ObjectManager.Instance.Generate_EndBoss(new MyColor(255, 192, 203).ToUnityColor(), new MyColor(238, 130, 238).ToUnityColor(), new Shooting.Planes.Effect.EndBoss.EndActionCallBack(() =>
            {
                Shooting.Planes.Effect.ClearBonus bonus = Instantiate(ObjectManager.Instance.StageClearBonus).GetComponent<Shooting.Planes.Effect.ClearBonus>();
                // For example, 2 lives, 3 spells and 5000 blue points give 40000000 + 15000000 +
                // 5000000 = 60000000. A difficulty whose enum value is 1 adds 5000000 × 2, for
                // 70000000 in all.
                long bonus_point = MyPlane.Life * 20000000 + MyPlane.Spell * 5000000 + MyPlane.BluePoint * 1000L;
                bonus.Bonus = 5000000 * ((int)Difficulty + 1) + bonus_point;
                bonus.MyStart();

                Shooting.Planes.Effect.EndStage end = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Shooting.Planes.Effect.EndStage>();
                // NextState is left null, unlike B9's Staff transition.
                end.NextState = null;
                end.NextInit = false;
                end.MyStart();
            }
            ));
        }

        protected override void BGMRelocate()
        {
            // Resyncs every 80 ticks. TimeTotal is converted at 735 samples per tick (44100 / 60),
            // e.g. 160 gives 117600.
            if (TimeTotal % 80 == 0)
            {
                BGMPlayer.Instance.ReLocate(TimeTotal * 44100 / 60);
            }
        }

    }
}
