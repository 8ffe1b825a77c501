/*
 * Scripts two appearances of the cat boss, both built on BossNeko: BossNeko01 has one handler with
 * a non-spell and a spell branch, and BossNeko02, with Life set to 9, defines nine phase handlers
 * Ctrl1 to Ctrl9. Each handler reads the per-phase frame counter Time and fires one-off events on
 * exact frame numbers. In the non-spell branch it plays a charge effect, loads a .brg barrage
 * script through StageData.LoadCS, hands it to a CS controller and then wanders with RandomMove.
 * In the spell branch it clears bullets at frame 1 and later spawns a SpellCardNeko component on a
 * fresh BaseObject. OnSpell selects the branch, except that BossNeko02's Ctrl1 and Ctrl2 switch it
 * on themselves at frame 1, and GiveEndEffect chains follow-up work such as a departure or a story
 * scene into the end effect's callback.
 */
using UnityEngine;
using Shooting.Planes.Effect;
using Shooting.Planes.BossStory;
using StoryData;
using static Shooting.GlobalDataPackage;

namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// 猫的第一回
    /// </summary>
    public class BossNeko01 : BossNeko
    {
       
        /// <summary>
        /// Runs base.Init first so these values replace the BossNeko defaults; the start point lies
        /// 50 units beyond BoundRect.yMin, so the boss begins outside the bounds and flies in at
        /// speed 6 toward (0, -120).
        /// </summary>
        public override void Init()
        {
            base.Init();
            SpellTime = 1590;
            Life = 1;

            GamePosition = new Vector2(100f, BoundRect.yMin - 50f);
            DestPoint = new Vector2(0, -120f);
            Velocity = 6f;
            
        }

        protected override void Ctrl1()
        {
            // OnSpell picks the branch; in the non-spell branch Armon is forced to 0 on every
            // frame.
            if (!OnSpell)
            {
                Armon = 0f;

                // Time equals 70 on one frame only, so the back fire, the warp colour, the charge
                // effect and the barrage script at the boss's current position all start exactly
                // once.
                if (Time == 70)
                {
                    BackFire.SetActive(true);
                    WarpController.WarpEnabled = true;
                    WarpController.WarpColor = new Color(0f, 0.4f, 0.7f);
                    ObjectManager.Instance.Generate_EnergyCharge(new MyColor(160, 255, 255).ToUnityColor(), Boss.GamePosition);
                    SoundManager.Instance.SoundPlay("se_ch02.wav");
                    string path = "UserBarrage\\St0\\MidBoss\\01.brg";
                    CS_Data c = StageData.LoadCS(path);
                    ObjectManager.Instance.Generate_CSController(c, GamePosition, true, false);
                }

                // t counts frames from the script start; before frame 70 it is negative and C# %
                // then yields a value from -69 to 0, so none of the movement cases below can
                // match.
                var t = Time - 70;

                // The four cases form a 332-frame loop: at t = 1, 42, 83 and 125 (Time 71, 112,
                // 153 and 195) the boss heads right, left, right and back to the centre near y =
                // -120, each target moved by a random offset scaled by 10, and the next loop
                // starts at Time 403.
                if (t % 332 == 1)
                {
                    Velocity = 4f;
                    DestPoint = new Vector2(60 + 10f * Ran.NextPMDouble(), -120 + 10f * Ran.NextPMDouble());
                }
                else if (t % 332 == 42)
                {
                    Velocity = 4f;
                    DestPoint = new Vector2(-60 + 10f * Ran.NextPMDouble(), -120 + 10f * Ran.NextPMDouble());
                }
                else if (t % 332 == 83)
                {
                    Velocity = 4f;
                    DestPoint = new Vector2(60 + 10f * Ran.NextPMDouble(), -120 + 10f * Ran.NextPMDouble());
                }
                else if (t % 332 == 125)
                {
                    Velocity = 4f;
                    DestPoint = new Vector2(10f * Ran.NextPMDouble(), -120 + 10f * Ran.NextPMDouble());
                }

            }
            else
            {
                // Frame 1 of the spell branch clears bullets around the boss and sets SpellTime to
                // 1590 again for the spell.
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 1590;
                }

                // If TimeTotal steps by one with Time, the 83 frames 41 to 123 contain exactly one
                // multiple of 83, so a single SpellCardNeko_01 is spawned, on a frame fixed by
                // TimeTotal rather than by Time.
                if (40 < Time && Time <= 123)
                {
                    if (TimeTotal % 83 == 0)
                    {
                        GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_01>().MyStart();
                    }
                }
            }
        }


        /// <summary>
        /// The back fire, the magic circle and OnSpell are switched off before base.GiveEndEffect
        /// runs.
        /// </summary>
        public override void GiveEndEffect()
        {
            BackFire.SetActive(false);
            MagicCircle.SetActive(false);

            OnSpell = false;

            base.GiveEndEffect();
            
            // Setting DestPoint to the current position holds the boss still while the end effect
            // plays.
            DestPoint = GamePosition;
            WarpController.WarpEnabled = false;
            // The callback runs when the small end effect finishes; GamePosition is read at that
            // moment, so the boss heads 400 units lower in y from wherever it then stands, at
            // speed 4, and LifeTime is set 80 frames past the current Time.
            ObjectManager.Instance.Generate_EndBossSmall(new MyColor(160, 255, 255).ToUnityColor(), new MyColor(220, 255, 255).ToUnityColor(), () =>
            {
                DestPoint = new Vector2(10f, GamePosition.y - 400);
                Velocity = 4f;
                LifeTime = Time + 80;


           });
            // The life item drops at once at the boss's position, without waiting for the end
            // effect.
            ObjectManager.Instance.Generate_Item(GamePosition ,ItemType.LifeItem);
        }
    }


    /// <summary>
    /// 猫的第二回
    /// </summary>
    public class BossNeko02 : BossNeko
    {
        /// <summary>
        /// Story2 is passed to Generate_Story when the final end effect completes; nothing else
        /// here reads it.
        /// </summary>
        public GameObject Story2;

        /// <summary>
        /// SpellTime 2190 is only a starting value, since every spell branch below sets its own
        /// limit on its frame 1.
        /// </summary>
        public override void Init()
        {
            base.Init();
            SpellTime = 2190;
            Life = 9;

            GamePosition = new Vector2(0f, BoundRect.yMin + 140f);
            DestPoint = new Vector2(0, -120F);
            Velocity = 6f;
            
        }

        /// <summary>
        /// 猫09
        /// </summary>
        protected override void Ctrl9()
        {
            // Unlike the later non-spell phases, this one starts wandering right after its script
            // starts at frame 60 instead of after frame 100.
            if (!OnSpell)
            {

                

                Armon = 0f;
                

                // The charge effect and sound at frame 40 come 20 frames before the script starts
                // at frame 60.
                if (Time == 40)
                {
                    ObjectManager.Instance.Generate_EnergyCharge(new MyColor(160, 255, 255).ToUnityColor(), Boss.GamePosition);
                    SoundManager.Instance.SoundPlay("se_ch02.wav");
                }

                if (Time == 60)
                {
                    string path = "UserBarrage\\St0\\FinBoss\\01.brg";
                    CS_Data c = StageData.LoadCS(path);
                    ObjectManager.Instance.Generate_CSController(c, GamePosition, true, false);
                }

                if (Time > 60)
                {                    
                    // A Unity Rect takes x, y, width and height, so the wander area spans x from
                    // -30 to 30 and y from -120 to -90.
                    RandomMove(60, 160, 40, 3f, new Rect(-30, -120, 60, 30));
                }
                
            }
            else
            {
                // Frame 1 of each spell branch clears bullets around the boss and sets that
                // spell's time limit to 2790.
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 2790;
                }

                

                if (Time == 80)
                {
                    // Each phase spawns its own card class: Ctrl9 spawns SpellCardNeko_02 and each
                    // lower handler spawns the next number, up to SpellCardNeko_10 in Ctrl1.
                    GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_02>().MyStart();
                }
                
                
            }
        }
        

        /// <summary>
        /// 猫08
        /// </summary>
        protected override void Ctrl8()
        {
            if (!OnSpell)
            {
                // From this phase on, the non-spell Armon is 0.1 instead of 0.
                Armon = 0.1f;

                if (Time == 40)
                {
                    ObjectManager.Instance.Generate_EnergyCharge(new MyColor(160, 255, 255).ToUnityColor(), Boss.GamePosition);
                    SoundManager.Instance.SoundPlay("se_ch02.wav");
                }

                if (Time == 80)
                {
                    string path = "UserBarrage\\St0\\FinBoss\\02.brg";
                    CS_Data c = StageData.LoadCS(path);
                    ObjectManager.Instance.Generate_CSController(c, GamePosition, true, false);
                }

                if (Time > 100)
                {
                    RandomMove(60, 160, 40, 3f, new Rect(-30, -120, 60, 30));
                }
                
            }
            else
            {
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 2790;
                }


                if (Time == 80)
                {
                    GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_03>().MyStart();
                }
                
            }
        }

        /// <summary>
        /// 猫07
        /// </summary>
        protected override void Ctrl7()
        {
            if (!OnSpell)
            {
                Armon = 0.1f;

                // Ctrl7 and Ctrl4 drop a spell item and Ctrl6 drops a life item on frame 1 of
                // their non-spell phase.
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_Item(gamePosition, ItemType.SpellItem);
                }

                if (Time == 40)
                {
                    ObjectManager.Instance.Generate_EnergyCharge(new MyColor(160, 255, 255).ToUnityColor(), Boss.GamePosition);
                    SoundManager.Instance.SoundPlay("se_ch02.wav");
                }

                if (Time == 80)
                {
                    string path = "UserBarrage\\St0\\FinBoss\\03.brg";
                    CS_Data c = StageData.LoadCS(path);
                    ObjectManager.Instance.Generate_CSController(c, GamePosition, true, false);
                }

                if (Time > 100)
                {
                    RandomMove(60, 160, 40, 3f, new Rect(-30, -120, 60, 30));
                }
                
            }
            else
            {
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 2790;
                }

                if (Time == 80)
                {
                    GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_04>().MyStart();
                }
                
                
            }
        }

        /// <summary>
        /// 猫06
        /// </summary>
        protected override void Ctrl6()
        {
            if (!OnSpell)
            {
                Armon = 0.1f;

                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_Item(gamePosition, ItemType.LifeItem);
                }

                if (Time == 80)
                {
                    string path = "UserBarrage\\St0\\FinBoss\\04.brg";
                    CS_Data c = StageData.LoadCS(path);
                    // This script starts at the fixed point (0, -112) rather than at the boss, so
                    // it does not depend on where the boss has wandered.
                    ObjectManager.Instance.Generate_CSController(c, new Vector2(0, -112), true, false);
                }

                if (Time > 100)
                {
                    RandomMove(60, 160, 40, 3f, new Rect(-30, -120, 60, 30));
                }
                
            }
            else
            {
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 2790;
                }

                if (Time == 80)
                {
                    GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_05>().MyStart();
                }
                
                
            }
        }

        /// <summary>
        /// 猫05
        /// </summary>
        protected override void Ctrl5()
        {
            if (!OnSpell)
            {
                Armon = 0.1f;

                if (Time == 40)
                {
                    ObjectManager.Instance.Generate_EnergyCharge(new MyColor(160, 255, 255).ToUnityColor(), Boss.GamePosition);
                    SoundManager.Instance.SoundPlay("se_ch02.wav");
                }

                if (Time == 80)
                {
                    string path = "UserBarrage\\St0\\FinBoss\\05.brg";
                    CS_Data c = StageData.LoadCS(path);
                    ObjectManager.Instance.Generate_CSController(c, GamePosition, true, false);
                }

                if (Time > 100)
                {
                    RandomMove(60, 160, 40, 3f, new Rect(-30, -120, 60, 30));
                }
                
            }
            else
            {
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 2790;
                }

                if (Time == 80)
                {
                    GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_06>().MyStart();
                }
                
                
            }
        }

        /// <summary>
        /// 猫04
        /// </summary>
        protected override void Ctrl4()
        {
            if (!OnSpell)
            {
                Armon = 0.1f;

                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_Item(gamePosition, ItemType.SpellItem);
                }

                if (Time == 80)
                {
                    string path = "UserBarrage\\St0\\FinBoss\\06.brg";
                    CS_Data c = StageData.LoadCS(path);
                    ObjectManager.Instance.Generate_CSController(c, GamePosition, true, false);
                }

                if (Time > 100)
                {
                    RandomMove(60, 160, 40, 3f, new Rect(-30, -120, 60, 30));
                }
                
            }
            else
            {
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 2790;
                }

                if (Time == 80)
                {
                    GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_07>().MyStart();
                }
                
                
            }
        }

        /// <summary>
        /// 猫03
        /// </summary>
        protected override void Ctrl3()
        {
            if (!OnSpell)
            {
                Armon = 0.1f;

                // No charge effect comes before this script; it simply starts at frame 80.
                if (Time == 80)
                {
                    string path = "UserBarrage\\St0\\FinBoss\\07.brg";
                    CS_Data c = StageData.LoadCS(path);
                    ObjectManager.Instance.Generate_CSController(c, GamePosition, true, false);
                }

                if (Time > 100)
                {
                    RandomMove(60, 160, 40, 3f, new Rect(-30, -120, 60, 30));
                }
                
            }
            else
            {
                if (Time == 1)
                {
                    ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                    SpellTime = 2790;
                }

                if (Time == 80)
                {
                    GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_08>().MyStart();
                }
                
                
            }
        }

        /// <summary>
        /// 猫02
        /// </summary>
        protected override void Ctrl2()
        {
            // This phase has no non-spell branch: frame 1 switches OnSpell on, refills SpellcardHP
            // to MaxHP, sets Armon to 1 and a limit of 3690, and the card spawns at frame 150.
            if (Time == 1)
            {
                OnSpell = true;
                ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                SpellcardHP = MaxHP;
                Armon = 1f;
                SpellTime = 3690;
            }
            else if (Time == 150)
            {
                GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_09>().MyStart();
            }


        }

        /// <summary>
        /// 猫01
        /// </summary>
        protected override void Ctrl1()
        {
            // The last phase first scatters point items and a big red point, then stops the boss
            // with Velocity 0 before entering a spell with a limit of 8050.
            if (Time == 1)
            {
                GiveItems();
                ObjectManager.Instance.Generate_Item(GamePosition, ItemType.RedPointBig);

                Boss.Velocity = 0;

                OnSpell = true;
                ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                SpellcardHP = MaxHP;
                Armon = 1f;
                SpellTime = 8050;
            }
            else if (Time == 150)
            {
                GameObject.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCardNeko_10>().MyStart();
            }
        }

        /// <summary>
        /// SlowMode is set to 300 and the warp is turned off before the base end effect; once the
        /// end effect finishes, its callback starts the story scene from Story2 with the
        /// TouhouStory1.sry file.
        /// </summary>
        public override void GiveEndEffect()
        {
            StageData.SlowMode = 300;
            OnSpell = false;
            WarpController.WarpEnabled = false;

            base.GiveEndEffect();

            ObjectManager.Instance.Generate_EndBoss(new MyColor(160, 255, 255).ToUnityColor(), new MyColor(160, 255, 255).ToUnityColor(), () =>
            {              
                ObjectManager.Instance.Generate_Story(this.Story2, "TouhouStory1.sry");
            });

        }

        /// <summary>
        /// lastMinus holds KClass.Key_minus from the previous replay frame, so a release of that
        /// key shows up as a change from held to not held.
        /// </summary>
        private bool lastMinus;

        protected override void BGMRelocate()
        {
            if (StageData.OnReplay)
            {
                // During a replay, the music is relocated when the Skip button is released or when
                // the minus key goes from held to released.
                if (Input.GetButtonUp("Skip") || ((!KClass.Key_minus) && lastMinus))
                {
                    // Multiplying before dividing keeps the integer result precise; for example,
                    // TimeTotal 600 gives 600 * 44100 / 60 = 441000 as the position passed to
                    // ReLocate.
                    BGMPlayer.Instance.ReLocate(TimeTotal * 44100 / 60);
                }

                // lastMinus is updated only during replays, so outside a replay it keeps its last
                // value.
                lastMinus = KClass.Key_minus;
            }
        }



    }


}
