/*
 * Defines one playable plane: its stats, its experience, level and energy counters, and where its
 * option planes sit at each power level in focused and normal movement. It also holds the twin
 * main shot, the spell, and the graze and death effects. Init sets the stats after base
 * initialisation, SubPlaneCtrl places and enables the options, and Shoot fires on multiples of the
 * frame counter. Level-ups also add skill points to BerilData, and misses and deaths set the
 * expression on QBerilFace.
 */
using System;
using UnityEngine;
using Shooting.Data;
using Shooting.Interface;

namespace Shooting.Planes.MyPlane
{
    public class MyPlane_Beril : BaseMyPlane
    {
        public MyPlane_Beril()
        {
        }

        private int exp;
        public int Exp
        {
            get
            {
                return exp;
            }
            set
            {
                // Levels up only when the value is strictly above the threshold, carries the
                // excess over, and moves at most one level per assignment. For example, at Level
                // 0, setting 3400 stores exp 2400 at Level 1, even though 2400 is above the next
                // threshold of 2000; that level-up waits for the next assignment.
                if(value > ExpNextLevel)
                {
                    exp = value - ExpNextLevel;
                    // Each level-up also grants one skill point and plays the level-up sound.
                    Level++;
                    BerilData.Instance.SkillPoint++;
                    SoundManager.Instance.SoundPlay("levelup");
                }
                else
                {
                    exp = value;
                }
            }
        }
        /// <summary>
        /// Must not be negative, because Math.Min leaves a negative index as it is.
        /// </summary>
        public int Level;
        public int ExpNextLevel
        {
            get
            {
                // Experience needed to leave the current level: 1000 * (Level + 1), for example
                // 3000 at Level 2; from the last entry on, 30000 a level.
                return expNextLevel[Math.Min(Level, expNextLevel.Length - 1)];
            }
        }
        private readonly int[] expNextLevel = new int[] { 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000,
            11000, 12000, 13000, 14000, 15000, 16000, 17000, 18000, 19000, 20000, 21000, 22000, 23000, 24000, 25000, 26000, 27000, 28000, 29000 ,30000};

        private int energy;
        public int Energy
        {
            get
            {
                return energy;
            }
            set
            {
                // Kept within 0 to MaxEN: setting 12000 stores 10000 and setting -5 stores 0.
                // MaxEN is read only at set time, so lowering it later doesn't shrink the stored
                // value.
                energy = Mathf.Clamp(value,0,MaxEN);
            }
        }
        public int MaxEN = 10000;

        //----------------------------------------------------------------

        public override void Init()
        {
            // The base initialisation runs first so the values below override its defaults.
            base.Init();

            HighSpeed = 5f;
            LowSpeed = 2f;
            Region = 2f;
            MaxLife = 8;
            MaxSpell = 8;
            Name = "Beril";
            WeaponType = string.Empty;
            Power = 400;
            HiRes = true;
            // Writes the field directly, filling energy to MaxEN.
            energy = MaxEN;
            BerilData.Instance.SetAIPara();
        }

        public override void SubPlaneCtrl()
        {
            // With Shift held, the options gather near the plane, offset toward negative y (the
            // firing direction of the main shot), and all shoot straight along -PI/2.
            if (GlobalDataPackage.KClass.Key_Shift)
            {
                // PowerLevel 0, or anything above 4, places no option. The loops below still index
                // up to PowerLevel, so SubPlaneList must hold at least that many entries.
                switch (PowerLevel)
                {
                    case 0:
                        break;
                    case 1:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y - 25f);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2;
                        }
                        break;
                    case 2:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 6, GamePosition.y - 30f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 6, GamePosition.y - 30f);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2;
                            SubPlaneList[1].ShootDirection = -Mathf.PI / 2;
                        }
                        break;
                    case 3:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y - 28f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x - 10, GamePosition.y - 22f);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x + 10, GamePosition.y - 22f);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2;
                            SubPlaneList[1].ShootDirection = -Mathf.PI / 2;
                            SubPlaneList[2].ShootDirection = -Mathf.PI / 2;
                        }
                        break;
                    case 4:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 6, GamePosition.y - 30f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 6, GamePosition.y - 30f);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x - 15, GamePosition.y - 22f);
                            SubPlaneList[3].DestPoint = new Vector2(GamePosition.x + 15, GamePosition.y - 22f);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2;
                            SubPlaneList[1].ShootDirection = -Mathf.PI / 2;
                            SubPlaneList[2].ShootDirection = -Mathf.PI / 2;
                            SubPlaneList[3].ShootDirection = -Mathf.PI / 2;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Without Shift, the formation spreads wider, some options sit at positive y,
                // behind the plane, and the outer ones shoot angled outward by 0.25 to 0.5
                // radians.
                switch (PowerLevel)
                {
                    case 0:
                        break;
                    case 1:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y - 35f);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2;
                        }
                        break;
                    case 2:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 30f, GamePosition.y);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 30f, GamePosition.y);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2 - 0.25f;
                            SubPlaneList[1].ShootDirection = -Mathf.PI / 2 + 0.25f;
                        }
                        break;
                    case 3:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y + 30f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x - 25f, GamePosition.y + 20f);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x + 25f, GamePosition.y + 20f);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2;
                            SubPlaneList[1].ShootDirection = -Mathf.PI / 2 - 0.35f;
                            SubPlaneList[2].ShootDirection = -Mathf.PI / 2 + 0.35f;
                        }
                        break;
                    case 4:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 15f, GamePosition.y + 26f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 15f, GamePosition.y + 26f);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x - 30f, GamePosition.y + 15f);
                            SubPlaneList[3].DestPoint = new Vector2(GamePosition.x + 30f, GamePosition.y + 15f);
                            SubPlaneList[0].ShootDirection = -Mathf.PI / 2 - 0.25f;
                            SubPlaneList[1].ShootDirection = -Mathf.PI / 2 + 0.25f;
                            SubPlaneList[2].ShootDirection = -Mathf.PI / 2 - 0.5f;
                            SubPlaneList[3].ShootDirection = -Mathf.PI / 2 + 0.5f;
                        }
                        break;
                    default:
                        break;
                }
            }

            // The first PowerLevel options are switched on and updated. The rest are switched off
            // and parked on the plane's position, so they sit there until they are enabled again.
            for (int index = 0; index < PowerLevel; index++)
            {
                SubPlaneList[index].SetEnable(true);
                SubPlaneList[index].MyUpdate();
            }
            for (int index = PowerLevel; index < SubPlaneList.Count; index++)
            {
                SubPlaneList[index].SetEnable(false);
                SubPlaneList[index].GamePosition = GamePosition;
            }
        }
        public override void Shoot()
        {
            // Every third frame fires two bullets 7 units either side of the plane, at speed 30,
            // along -PI/2. The sound call also gets x as a fraction of the field width.
            if (Time % 3 == 0)
            {
                SoundManager.Instance.SoundPlay("se_plst00", GamePosition.x / BoundRect.width);
                float temp = 7f;
                var bullet = UnityEngine.Object.Instantiate(MyBul).GetComponent<BaseMyBullet>();
                bullet.GamePosition = GamePosition - new Vector2(temp, 0);
                bullet.Direction = -Mathf.PI / 2;
                bullet.Velocity = 30f;
                bullet.HiRes = true;
                bullet.MyStart();
                bullet = UnityEngine.Object.Instantiate(MyBul).GetComponent<BaseMyBullet>();
                bullet.GamePosition = GamePosition + new Vector2(temp, 0);
                bullet.Direction = -Mathf.PI / 2;
                bullet.Velocity = 30f;
                bullet.HiRes = true;
                bullet.MyStart();
            }
            // Options fire every fifth frame, so options and main shot fire together every
            // fifteenth frame.
            if (Time % 5 == 0)
            {
                for (int index = 0; index < PowerLevel; index++)
                {
                    SubPlaneList[index].Shoot();
                }
            }
        }
        public override void SpellShoot()
        {
            // The spell is a FantasySeal taken from the MySpell prefab and started at once.
            var Bullet = UnityEngine.Object.Instantiate(MySpell).GetComponent<FantasySeal>();
            Bullet.MyStart();
        }
        public override void GiveGrazeEffect()
        {
            // The graze effect is one star particle sent in a random direction, shrinking and
            // fading as it goes.
            var effect = ObjectManager.Instance.Generate_BaseEffect(GamePosition, null, 0, 0);
            effect.TxtureObject = SpriteManager.Instance.GetSprite("ParticleStar3_10");
            effect.Velocity = 5f;
            effect.Direction = Ran.NextSingle() * Mathf.PI * 2;
            effect.Scale = 0.3f;
            effect.TransparentVelocity = -20f;
            effect.ScaleVelocity = -0.025f;
            effect.Active = true;
            effect.MyStart();
        }
        public override void GiveEndEffect()
        {
            // The death effect is an EndMyPlane component added to a new copy of the base object
            // prefab.
            var effect = UnityEngine.Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Effect.EndMyPlane>();
            effect.GamePosition = GamePosition;
            effect.ParticleName = "ParticleStar3_10";
            effect.MyStart();

            SoundManager.Instance.SoundPlay("se_pldead00.wav", GamePosition.x / BoundRect.width);
            QBerilFace.Instance.SetState(QBerilFace.EmotState.Angry, 120);
        }
        public override void Miss()
        {
            // Base miss handling runs before the face shows the Loss state for 120.
            base.Miss();
            QBerilFace.Instance.SetState(QBerilFace.EmotState.Loss, 120);
        }
        public override void Refresh()
        {
            // Resets the frame counter to 300 and reads whether bombs are allowed from BerilData.
            Time = 300;
            SpellEnabled = BerilData.Instance.BombEnabled;
        }
    }
}
