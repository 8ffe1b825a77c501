/*
 * Defines four spell cards for the Frenio boss at stage 5. Each Init sets the boss's target, speed
 * and Armon and shows a full-screen picture, and some also spawn a background. Each Shoot calls
 * MoveUpDown on the boss from frame 101 on, and at frame 40 it loads .mbg barrage scripts chosen
 * by Difficulty, with any level not listed taking the Ultra folder. SpellCard05_02 also hides the
 * boss and makes it unhittable while its scripts run, and undoes this in GiveEndEffect. On Ultra
 * only, SpellCard05_04 adds rings of hand-built butterfly bullets whose drift and turn follow a
 * 960-frame cycle, and SpellCard05_05 starts a second script once, when the boss is low on HP or
 * the card has run long.
 */
using UnityEngine;
using Shooting.Planes.Effect;
using Shooting.Planes.BossStory;
using StoryData;

namespace Shooting.Planes.BossStory
{
    /// <summary>
    /// Second card, timed through BaseTimeSC; its Init casts Boss to BossFrenio01 and its Shoot
    /// casts Boss to BaseBossTouhou, so it needs a boss that is both.
    /// </summary>
    public class SpellCard05_02 : BaseTimeSC
    {
        public SpellCard05_02()
        {
            
        }


        public override void Init()
        {
            base.Init();
            Boss.DestPoint = new Vector2(0, -140);
            Boss.Velocity = 4f;
            Boss.Armon = 1f;
            StageData.InterfaceTrans = 150;
            Boss.MagicCircle.GetComponent<MagicCircle>().SetSizeMode(true);
            ObjectManager.Instance.Generate_FullPic("FaceFrenio_ct2", true);
            // The cast throws InvalidCastException if Boss is not a BossFrenio01.
            GameObject.Instantiate(((BossFrenio01)Boss).SpellBackground1); 
        }

        public override void Shoot()
        {

            // From frame 101 on, MoveUpDown(100) is called on the boss every frame.
            if (Time > 100)
            {
                ((BaseBossTouhou)Boss).MoveUpDown(100);
            }

            if (Time == 1)
            {
                ((BaseBossTouhou)Boss).OnAction = ActionType.FrenioCircle;
            }

            // At frame 40 the boss fades out, loses its hitbox, and has its warp and back fire
            // turned off; GiveEndEffect reverses each of these four settings, so a change here
            // needs a matching change there.
            if (Time == 40)
            {                
                Boss.HitEnabled = false;
                Boss.TransparentVelocity = -20f;
                WarpController.WarpEnabled = false;
                Boss.BackFire.SetActive(false);
                string path;               

                // Both switches map Easy, Normal, Hard and LunaticS to the E, N, H and L folders;
                // every other value, Ultra included, takes the Ultra folder.
                switch (this.Difficulty)
                {
                    case DifficultLevel.Easy:
                        path = "UserBarrage\\St05\\FinBoss\\E\\2F.mbg";
                        break;
                    case DifficultLevel.Normal:
                        path = "UserBarrage\\St05\\FinBoss\\N\\2F.mbg";
                        break;
                    case DifficultLevel.Hard:
                        path = "UserBarrage\\St05\\FinBoss\\H\\2F.mbg";
                        break;
                    case DifficultLevel.LunaticS:
                        path = "UserBarrage\\St05\\FinBoss\\L\\2F.mbg";
                        break;
                    default:
                        path = "UserBarrage\\St05\\FinBoss\\Ultra\\2F.mbg";
                        break;
                }

                // The first script runs at the fixed point (0, -96) with the third argument false,
                // and the second runs from the boss's position with it true; both are read through
                // new CS_Data.
                CS_Data c = new CS_Data(path);
                ObjectManager.Instance.Generate_CSController(c, new Vector2(0, -96f), false, false);

                switch (this.Difficulty)
                {
                    case DifficultLevel.Easy:
                        path = "UserBarrage\\St05\\FinBoss\\E\\2F2.mbg";
                        break;
                    case DifficultLevel.Normal:
                        path = "UserBarrage\\St05\\FinBoss\\N\\2F2.mbg";
                        break;
                    case DifficultLevel.Hard:
                        path = "UserBarrage\\St05\\FinBoss\\H\\2F2.mbg";
                        break;
                    case DifficultLevel.LunaticS:
                        path = "UserBarrage\\St05\\FinBoss\\L\\2F2.mbg";
                        break;
                    default:
                        path = "UserBarrage\\St05\\FinBoss\\Ultra\\2F2.mbg";
                        break;
                }

                c = new CS_Data(path);
                ObjectManager.Instance.Generate_CSController(c,Boss.GamePosition,true, false);
            }


        }

        /// <summary>
        /// After base.GiveEndEffect the boss is restored: a charge effect plays, the hitbox
        /// returns, it fades back in at +20, the warp and back fire go on, and the 3D background is
        /// turned off.
        /// </summary>
        public override void GiveEndEffect()
        {

            base.GiveEndEffect();

            ObjectManager.Instance.Generate_EnergyCharge(new MyColor(238, 130, 238).ToUnityColor(), Boss.GamePosition);
            Boss.HitEnabled = true;
            Boss.TransparentVelocity = 20f;
            WarpController.WarpEnabled = true;
            Boss.BackFire.SetActive(true);
            Background3D_Manager.Instance.Enabled3D = false;

        }




    }




    /// <summary>
    /// Third card: a single script at frame 40, with no hiding of the boss and no background.
    /// </summary>
    public class SpellCard05_03 : BaseSpellCard
    {
        public SpellCard05_03():base()
        {
            
        }


        public override void Init()
        {
            base.Init();
            // Its destination y is +100, while the other cards here use -140.
            Boss.DestPoint = new Vector2(0, 100f);
            Boss.Velocity = 4f;
            Boss.Armon = 0.85f;
            ObjectManager.Instance.Generate_FullPic("FaceFrenio1_no", true);
        }

        public override void Shoot()
        {
            if (Time > 100)
            {                
                ((BaseBossTouhou)Boss).MoveUpDown(100);
            }

            if (Time == 40)
            {
                string path;

                switch (this.Difficulty)
                {
                    case DifficultLevel.Easy:
                        path = "UserBarrage\\St05\\FinBoss\\E\\3F.mbg";
                        break;
                    case DifficultLevel.Normal:
                        path = "UserBarrage\\St05\\FinBoss\\N\\3F.mbg";
                        break;
                    case DifficultLevel.Hard:
                        path = "UserBarrage\\St05\\FinBoss\\H\\3F.mbg";
                        break;
                    case DifficultLevel.LunaticS:
                        path = "UserBarrage\\St05\\FinBoss\\L\\3F.mbg";
                        break;
                    default:
                        path = "UserBarrage\\St05\\FinBoss\\Ultra\\3F.mbg";
                        break;
                }

                CS_Data c = new CS_Data(path);
                ObjectManager.Instance.Generate_CSController(c, new Vector2(0, -96f), false, false);
            }
        }

    }


    /// <summary>
    /// Fourth card: every difficulty gets the 4F script, and Ultra alone adds the bullets built in
    /// Shoot.
    /// </summary>
    class SpellCard05_04 : BaseSpellCard
    {

        public SpellCard05_04() : base()
        {

        }

        /// <summary>
        /// spawnAngle starts at 0 and is never reset, so with 13 steps of 2*PI/13 per ring each
        /// ring starts at the same angle, modulo 2*PI.
        /// </summary>
        float spawnAngle;
        /// <summary>
        /// p is scratch space for each bullet's start point.
        /// </summary>
        Vector2 p;
        /// <summary>
        /// fireDirection is the running firing angle. It starts at PI/2 and drifts each frame, so
        /// it keeps its value across frames.
        /// </summary>
        float fireDirection = Mathf.PI / 2;
        /// <summary>
        /// way sets the angle step between ring members as 2*PI/13, and the number fired in one
        /// ring, so one ring makes a full turn.
        /// </summary>
        int way = 13;
        /// <summary>
        /// r is the spawn radius; 20 is only its start value, and each Ultra frame after 40
        /// replaces it.
        /// </summary>
        int r = 20;
        /// <summary>
        /// v is the starting speed given to each bullet.
        /// </summary>
        float v = 1f;

        /// <summary>
        /// A ring fires when Time % circle == 0, so on every fifth frame.
        /// </summary>
        int circle = 5;
        public override void Init()
        {
            
            base.Init();
            Boss.DestPoint = new Vector2(0f, -140f);
            Boss.Velocity = 4f;
            Boss.Armon = 0.88f;
            ObjectManager.Instance.Generate_FullPic("FaceFrenio1_no", true);
            GameObject.Instantiate(Boss.SpellBackground); 
        }


        public override void Shoot()
        {

            if (Time > 100)
            {
                ((BaseBossTouhou)Boss).MoveUpDown(100);
            }

            if (Time == 20)
            {
                ((BaseBossTouhou)Boss).OnAction = ActionType.FrenioMove1;
            }

            if (Time == 40)
            {
                string path;

                switch (this.Difficulty)
                {
                    case DifficultLevel.Easy:
                        path = "UserBarrage\\St05\\FinBoss\\E\\4F.mbg";
                        break;
                    case DifficultLevel.Normal:
                        path = "UserBarrage\\St05\\FinBoss\\N\\4F.mbg";
                        break;
                    case DifficultLevel.Hard:
                        path = "UserBarrage\\St05\\FinBoss\\H\\4F.mbg";
                        break;
                    case DifficultLevel.LunaticS:
                        path = "UserBarrage\\St05\\FinBoss\\L\\4F.mbg";
                        break;
                    default:
                        path = "UserBarrage\\St05\\FinBoss\\Ultra\\4F.mbg";
                        break;
                }

                CS_Data c = new CS_Data(path);
                ObjectManager.Instance.Generate_CSController(c, new Vector2(0, -96f), false, false);
            }

            // This block only runs for Ultra. On other levels r, fireDirection and spawnAngle keep
            // their starting values.
            if (Difficulty == DifficultLevel.Ultra)
            {
                if (Time > 40)
                {
                    // r follows a cosine with a 1280-frame period between -60 and 60, cut to an
                    // int: Time 320 gives 0 and Time 640 gives -60, and a negative r puts each
                    // spawn point on the far side of the boss.
                    r = (int)(60 * Mathf.Cos(((float)Time / 1280) * 2f * Mathf.PI));

                    // bulletAngle is the total turn for the bullets fired this frame; it is
                    // declared fresh on each call, so every bullet's CtrlCall keeps the value from
                    // the frame it was fired in.
                    float bulletAngle = Mathf.PI * 5 / 12;

                    int t = 20;
                    float a = 100f;
                    // s is the position in a 960-frame cycle, starting at 21 because Time is above
                    // 40. bulletAngle holds at +100° or -100° in radians and ramps linearly in the
                    // 20-frame spans around s = 0, 160, 320 and 640; for example, s = 150 gives
                    // -(100°/20)*(150-160) = +50°.
                    int s = (Time - 20) % 960;
                    if (s < t)
                    {
                        bulletAngle = (a / 180 * Mathf.PI) / t * s;
                    }
                    else if (s <= 160 - t)
                    {
                        bulletAngle = a / 180 * Mathf.PI;
                    }
                    else if (s <= 160 + t)
                    {
                        bulletAngle = -(a / 180 * Mathf.PI) / t * (s - 160);
                    }
                    else if (s <= 320 - t)
                    {
                        bulletAngle = -a / 180 * Mathf.PI;
                    }
                    else if (s <= 320 + t)
                    {
                        bulletAngle = (a / 180 * Mathf.PI) / t * (s - 320);
                    }
                    else if (s <= 640 - t)
                    {
                        bulletAngle = a / 180 * Mathf.PI;
                    }
                    else if (s <= 640 + t)
                    {
                        bulletAngle = -(a / 180 * Mathf.PI) / t * (s - 640);
                    }
                    else if (s <= 960 - t)
                    {
                        bulletAngle = -a / 180 * Mathf.PI;
                    }
                    else
                    {
                        bulletAngle = (a / 180 * Mathf.PI) / t * (s - 960);
                    }


                    if (Time <= 40)
                    {
                        bulletAngle = ((20 + t) / (float)(20 + t)) * (a / 180 * Mathf.PI);
                    }


                    // fireDirection drifts 5° a frame: up while s is below 160, down until 640 and
                    // up until 960, so the 480 frames down match the 160 + 320 frames up and the
                    // drift cancels over a cycle.
                    if (s < 160)
                        fireDirection += Mathf.PI / 36;
                    else if (s < 320)
                        fireDirection -= Mathf.PI / 36;
                    else if (s < 640)
                        fireDirection -= Mathf.PI / 36;
                    else
                        fireDirection += Mathf.PI / 36;

                    // The random term, scaled by PI/180, adds a small jitter on top of the drift.
                    fireDirection += Ran.NextPMDouble() / 180 * Mathf.PI;

                    if (Time % circle == 0)
                    {
                        for (int i = 0; i < way; i++)
                        {
                            // Each bullet starts on a circle of radius r around the boss. spawnAngle
                            // keeps advancing across rings.
                            p = new Vector2(Boss.GamePosition.x + r * Mathf.Cos(spawnAngle), Boss.GamePosition.y + r * Mathf.Sin(spawnAngle));
                            Bullet.Bullet_Touhou_01 bullet = ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01) as Bullet.Bullet_Touhou_01;
                            bullet.TxtureObject = SpriteManager.Instance.GetSprite("ButterFly");
                            bullet.GamePosition = p;
                            bullet.Velocity = v;
                            bullet.Direction = fireDirection;
                            bullet.ColorType = 4;
                            // Time1 = 20 and Time2 = 100 bound the same window in which CtrlCall
                            // below turns the bullet.
                            bullet.Time1 = 20;
                            bullet.Velocity1 = 0;
                            bullet.Time2 = 100;
                            bullet.Velocity2 = 7f;
                            bullet.Active = true;
                            // Like bullet, TimeOffset is declared inside the loop, so each lambda
                            // captures its own value.
                            int TimeOffset = Ran.Next(20f);
                            bullet.CtrlCall = () =>
                            {
                                // Over bullet frames 21 to 99 the direction turns by
                                // bulletAngle/80 each frame, 79 steps in all, so the bullet ends
                                // up turned about 79/80 of bulletAngle.
                                if (bullet.Time > 20 && bullet.Time < 100)
                                {
                                    bullet.Direction -= bulletAngle / 80;
                                }

                                // The width pulses between 0.4 and 1.0 over a 20-frame period, and
                                // TimeOffset shifts the phase from bullet to bullet.
                                bullet.ScaleWidth = 0.7f + 0.3f * Mathf.Sin((bullet.Time + TimeOffset) / 20f * 2f * Mathf.PI);

                            };
                            // Each ring member gets the next 1/13 turn in both direction and
                            // placement. After a full ring, fireDirection has moved 2*PI.
                            fireDirection += (2 * Mathf.PI / way);
                            spawnAngle += (2 * Mathf.PI / way);
                        }

                        // The sound plays once per ring, not once per bullet.
                        SoundManager.Instance.SoundPlay("se_tan00a.wav");
                    }
                }

            }



        }

    }



    /// <summary>
    /// Fifth card: a second script joins the first once the boss is weakened or the card has run
    /// long.
    /// </summary>
    class SpellCard05_05 : BaseSpellCard
    {
        /// <summary>
        /// secondScriptStarted changes from 0 to 1 the first time the second script starts, so it
        /// cannot start twice.
        /// </summary>
        int secondScriptStarted = 0;

        public SpellCard05_05()
        {

        }


        public override void Init()
        {
            base.Init();
            Boss.DestPoint = new Vector2(0, -140);
            Boss.Velocity = 4f;
            Boss.Armon = 0.7f;
            SoundManager.Instance.SoundPlay("se_cat00.wav");
            ObjectManager.Instance.Generate_FullPic("FaceFrenio_ct2", true);
            GameObject.Instantiate(((BossFrenio01)Boss).SpellBackground1);
        }

        public override void Shoot()
        {
            if (Time > 100)
            {
                ((BaseBossTouhou)Boss).MoveUpDown(100);
            }

            // Armon is recomputed every frame: 0.85 while SpellList has entries and 0.7 when it is
            // empty.
            if (SpellList.Count > 0)
            {
                Boss.Armon = 0.85f;
            }
            else
            {
                Boss.Armon = 0.7f;
            }

            if (Time == 10)
            {
                ((BaseBossTouhou)Boss).OnAction = ActionType.FrenioCircle2;
            }

            if (Time == 40)
            {
                string path;

                switch (this.Difficulty)
                {
                    case DifficultLevel.Easy:
                        path = "UserBarrage\\St05\\FinBoss\\E\\5F.mbg";
                        break;
                    case DifficultLevel.Normal:
                        path = "UserBarrage\\St05\\FinBoss\\N\\5F.mbg";
                        break;
                    case DifficultLevel.Hard:
                        path = "UserBarrage\\St05\\FinBoss\\H\\5F.mbg";
                        break;
                    case DifficultLevel.LunaticS:
                        path = "UserBarrage\\St05\\FinBoss\\L\\5F.mbg";
                        break;
                    default:
                        path = "UserBarrage\\St05\\FinBoss\\Ultra\\5F.mbg";
                        break;
                }

                CS_Data c = new CS_Data(path);
                ObjectManager.Instance.Generate_CSController(c, new Vector2(0, -96f), false, false);
            }

            // The trigger is whichever comes first: HealthPoint below a third of SpellcardHP
            // (below 3000 out of 9000, for example), or Time past 45 * 62.5 = 2812.5, which means
            // from frame 2813 for whole frame counts.
            if (Boss.HealthPoint < Boss.SpellcardHP * 1.0f / 3 || Time > 45 * 62.5f) 
            {
                // The flag makes this a one-shot, because the condition stays true on later
                // frames.
                if (secondScriptStarted == 0)
                {
                    secondScriptStarted = 1;

                    string path;

                    switch (this.Difficulty)
                    {
                        case DifficultLevel.Easy:
                            path = "UserBarrage\\St05\\FinBoss\\E\\5F2.mbg";
                            break;
                        case DifficultLevel.Normal:
                            path = "UserBarrage\\St05\\FinBoss\\N\\5F2.mbg";
                            break;
                        case DifficultLevel.Hard:
                            path = "UserBarrage\\St05\\FinBoss\\H\\5F2.mbg";
                            break;
                        case DifficultLevel.LunaticS:
                            path = "UserBarrage\\St05\\FinBoss\\L\\5F2.mbg";
                            break;
                        default:
                            path = "UserBarrage\\St05\\FinBoss\\Ultra\\5F2.mbg";
                            break;
                    }

                    CS_Data c = new CS_Data(path);
                    // The second script starts at the same fixed point as the first, so both run
                    // side by side.
                    ObjectManager.Instance.Generate_CSController(c, new Vector2(0, -96f), false, false);
                }
            }

        }
    }
}
