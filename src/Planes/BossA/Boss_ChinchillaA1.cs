/*
 * Bullet emitters for the Chinchilla boss, plus the one-phase A-1 fight. Each emitter copies the
 * boss position in Init. From Shoot, it fires rings spaced evenly from a random start angle,
 * spawned 20 units out and leaving at speed 5. The A1 launcher starts two emitters, while
 * BossChinchillaA2 spawns the A2 and A2_2 emitters directly; both A2 emitters vary bullet count
 * and look on a 180-frame cycle.
 */
using Barrage;
using Shooting.Planes.Bullet;
using UnityEngine;

namespace Shooting.Planes.BossA
{
    /// <summary>
    /// Launcher only: Init starts both A1 emitters, and the class defines no Shoot of its own.
    /// </summary>
    class Boss_ChinchillaShootA1 : BaseBulletEmitter
    {
        public override void Init()
        {
            Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Boss_ChinchillaShootA1_Emitter01>().MyStart();
            Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Boss_ChinchillaShootA1_Emitter02>().MyStart();
            name = "ChinchillaShootA1";
        }
    }
    class Boss_ChinchillaShootA1_Emitter01 : BaseBulletEmitter
    {
        public byte ColorType
        {
            get;
            set;
        }
        public override void Init()
        {
            base.Init();
            // Without a boss, Init stops here and the emitter keeps its default position.
            if (Boss == null)
            {
                return;
            }
            GamePosition = Boss.GamePosition;
            name = "ChinchillaShootA1_Emitter01";
        }
        public override void Shoot()
        {
            // Fires when Time % 120 is 1 or 14: two rings 13 frames apart in every 120-frame
            // cycle.
            if (Time % 120 !=1 && Time % 120 != 14)
            {
                return;
            }

            int way;
            int radius = 20;
            float th_rnd = Ran.Next(360f);

            // 14 bullets, 2π/14 apart, drawn with sprite bmBullet12_13.
            way = 14;
            ColorType = 13;
            for (int i = 0; i < way; i++)
            {
                // The spawn point sits on a 20-unit circle around the emitter, in the bullet's own
                // direction.
                Vector2 position = new Vector2(GamePosition.x + (radius * Mathf.Cos(th_rnd)), GamePosition.y + (radius * Mathf.Sin(th_rnd)));
                Bullet_Touhou_01 bullet = (Bullet_Touhou_01)ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
                bullet.TxtureObject = SpriteManager.Instance.GetSprite("bmBullet12_" + ColorType);
                bullet.GamePosition = position;
                bullet.Velocity = 5f;
                bullet.Direction = th_rnd;
                bullet.ColorType = ColorType;
                bullet.Time1 = 60;
                bullet.Velocity1 = 2f;
                bullet.Layer = BarrageData.Layer.All;
                bullet.Active = true;
                bullet.BeginningEffect = true;
                // MyStart comes last, so it runs with every field already set.
                bullet.MyStart();

                th_rnd += (Mathf.PI * 2f) / way;
            }
            SoundManager.Instance.SoundPlay("se_tan00a.wav");
        }
    }
    class Boss_ChinchillaShootA1_Emitter02 : BaseBulletEmitter
    {
        /// <summary>
        /// Size index in the sprite name, counted down from 14.
        /// </summary>
        int bulletType = 14;
        public override void Init()
        {
            base.Init();
            if (Boss == null)
            {
                return;
            }
            GamePosition = Boss.GamePosition;
            name = "ChinchillaShootA1_Emitter02";
        }
        public override void Shoot()
        {
            // Fires every 10 frames, and every 60 frames the sprite index drops by one until it
            // reaches 0; with Time starting at 0, the first pair already uses bmBullet13_13.
            if (Time % 10 != 0)
            {
                return;
            }
            if (Time % 60 == 0)
            {
                if (bulletType > 0)
                {
                    bulletType--;
                }
            }
            int way;
            int radius = 20;


            float th_rnd = Ran.Next(360f);

            {
                // Two bullets π apart, on a new random axis each time.
                way = 2;
                for (int i = 0; i < way; i++)
                {

                    Vector2 position = new Vector2(GamePosition.x + (radius * Mathf.Cos(th_rnd)), GamePosition.y + (radius * Mathf.Sin(th_rnd)));
                    Bullet_Touhou_01 bullet = (Bullet_Touhou_01)ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
                    bullet.TxtureObject = SpriteManager.Instance.GetSprite("bmBullet" + bulletType + "_" + 13);
                    bullet.GamePosition = position;
                    bullet.Velocity = 5f;
                    bullet.Direction = th_rnd;
                    bullet.ColorType = 13;
                    // The sprite turns with the direction, offset by 180 degrees.
                    bullet.AngleWithDirection = true;
                    bullet.AngleDegree = 180f;
                    bullet.Time1 = 60;
                    bullet.Velocity1 = 2f;
                    bullet.BeginningEffect = true;
                    bullet.MyStart();
                    th_rnd += (Mathf.PI * 2) / way;
                }
            }
        }
    }
    class Boss_ChinchillaShootA2 : BaseBulletEmitter
    {
        /// <summary>
        /// Sprite index for bmBullet{n}_13, counted down every 180 frames.
        /// </summary>
        int bulletType = 14;
        public byte ColorType
        {
            get;
            set;
        }
        /// <summary>
        /// Bullet count, adjusted by each volley before it fires.
        /// </summary>
        int way = 20;
        public override void Init()
        {
            base.Init();
            if (Boss == null)
            {
                return;
            }
            GamePosition = Boss.GamePosition;
        }
        public override void Shoot()
        {
            // One volley every 60 frames, at Time % 60 == 1.
            if (Time % 60 != 1)
            {
                return;
            }
            int radius = 20;
            float th_rnd = Ran.Next(360f);
            // way gains 5 every volley and loses 15 on every third, so from 20 it fires 10, 15,
            // 20, 10 and so on (Time 1: 25 - 15 = 10; Time 61: 15; Time 121: 20). Once bulletType
            // reaches 0 the -15 stops, and each later volley has five more bullets.
            way += 5;
            ColorType = 13;
            if (Time % 180 == 1)
            {
                if (bulletType > 0)
                {
                    bulletType--;
                    way -= 15;
                }
            }
            for (int i = 0; i < way; i++)
            {

                Vector2 position = new Vector2(GamePosition.x + (radius * Mathf.Cos(th_rnd)), GamePosition.y + (radius * Mathf.Sin(th_rnd)));
                Bullet_Touhou_01 bullet = (Bullet_Touhou_01)ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
                bullet.TxtureObject = SpriteManager.Instance.GetSprite("bmBullet"+bulletType+"_" + ColorType);
                bullet.GamePosition = position;
                bullet.Velocity = 5f;
                bullet.Direction = th_rnd;
                bullet.AngleDegree = 180f;
                bullet.ColorType = ColorType;
                bullet.Time1 = 60;
                bullet.Velocity1 = 2f;
                bullet.BeginningEffect = true;
                bullet.MyStart();

                th_rnd += (Mathf.PI * 2) / way;
            }
            SoundManager.Instance.SoundPlay("se_tan00a.wav");
        }
    }
    class Boss_ChinchillaShootA2_2 : BaseBulletEmitter
    {
        /// <summary>
        /// Current look of the volley; Shoot changes it every 180 frames.
        /// </summary>
        string bulletName = "bullet40_6";
        int way = 20;
        public byte ColorType
        {
            get;
            set;
        }
        public override void Init()
        {
            base.Init();
            if (Boss == null)
            {
                return;
            }
            GamePosition = Boss.GamePosition;
            // The emitter's own Region, Active, AngularVelocityDegree and Scale serve as the
            // settings copied to ordinary bullets.
            Region = 6f;
        }
        public override void Shoot()
        {
            if (Time % 60 != 1)
            {
                return;
            }
            int radius = 20;
            float th_rnd = Ran.Next(360f);
            way += 5;
            // Same count cycle as Boss_ChinchillaShootA2 (10, 15, 20), but without end here. Time
            // / 180 from 0 to 5 picks one of six fixed kinds, and also switches the emitter
            // settings for the first four.
            if (Time % 180 == 1)
            {
                way -= 15;
                switch (Time / 180)
                {
                    case 0:
                        bulletName = "bullet40_6";
                        Region = 6f;
                        break;
                    case 1:
                        bulletName = "bullet61_6";
                        Region = 2f;
                        break;
                    case 2:
                        bulletName = "bullet26_3";
                        Active = true;
                        Region = 16f;
                        AngularVelocityDegree = 10f;
                        break;
                    case 3:
                        bulletName = "AlexSword";
                        Active = false;
                        Region = 2f;
                        AngularVelocityDegree = 0f;
                        break;
                    case 4:
                        bulletName = "FireBall";
                        break;
                    case 5:
                        bulletName = "ThunderBall";
                        break;
                }
            }
            // After the six stages, every volley picks a random snow sprite (its number formatted
            // to two digits), turns Active on and sets scale 0.8.
            if (Time / 180 > 5)
            {
                if (Time % 60 == 1)
                {
                    bulletName = "Snow" + string.Format("{0:00}", Ran.Next(19f));
                    Active = true;
                    Region = 8f;
                    AngularVelocityDegree = 2f;
                    Scale = 0.8f;
                }
            }
            for (int i = 0; i < way; i++)
            {

                Vector2 position = new Vector2(GamePosition.x + (radius * Mathf.Cos(th_rnd)), GamePosition.y + (radius * Mathf.Sin(th_rnd)));
                BaseBullet_Touhou bullet;
                // FireBall and ThunderBall use their own bullet types and carry one EventGroup
                // holding an EventCS. The other kinds use Bullet_Touhou_01 with the emitter's
                // current settings.
                if (bulletName == "FireBall")
                {
                    bullet = ObjectManager.Instance.Generate_Bullet(BulletType.FireBall);
                    bullet.TxtureObject = SpriteManager.Instance.GetSprite("bulletFire6_0");
                    var cs = new Shooting.Planes.CS.EventCS()
                    {
                        changemode = BarrageData.ChangeMode.NoBounus,
                        changetime = 60,
                        changetype = BarrageData.ChangeType.Change,
                        contype = BarrageData.Condition.HitEnabled,
                        condition = 1,
                        opreator = BarrageData.Operator.Pre,
                        changename = (int)BarrageData.ElementName.Matrial,
                        res = 2
                    };
                    var e = new Shooting.Planes.CS.EventGroup();
                    e.EventList.Add(cs);
                    bullet.EventGroupList.Add(e);
                    bullet.AngleDegree = 180;
                }
                else if (bulletName == "ThunderBall")
                {
                    bullet = ObjectManager.Instance.Generate_Bullet(BulletType.ThunderBall);
                    // This Region belongs to the emitter; the bullet's own Region is set to 16
                    // below.
                    Region = 8f;
                    var cs = new Shooting.Planes.CS.EventCS()
                    {
                        changemode = BarrageData.ChangeMode.NoBounus,
                        changetime = 60,
                        changetype = BarrageData.ChangeType.Change,
                        contype = BarrageData.Condition.HitEnabled,
                        condition = 1,
                        opreator = BarrageData.Operator.Pre,
                        changename = (int)BarrageData.ElementName.Matrial,
                        res = 2
                    };
                    var e = new Shooting.Planes.CS.EventGroup();
                    e.EventList.Add(cs);
                    bullet.EventGroupList.Add(e);
                    bullet.Region = 16f;
                    bullet.AngularVelocityDegree = 10f;
                    bullet.Active = true;
                    bullet.SizeValue = 80;
                    bullet.OutsideRegion = 32f;
                }
                else
                {
                    // The casts to Bullet_Touhou_01 below rely on this branch generating
                    // BulletType.Bullet_Touhou_01.
                    bullet = ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
                    bullet.Region = Region;
                    bullet.Active = Active;
                    bullet.TxtureObject = SpriteManager.Instance.GetSprite(bulletName);
                    bullet.ColorType = 13;
                    ((Bullet_Touhou_01)bullet).Time1 = 60;
                    ((Bullet_Touhou_01)bullet).Velocity1 = 2f;
                    bullet.AngularVelocityDegree = AngularVelocityDegree;
                    bullet.AngleDegree = 180f;
                    bullet.Scale = Scale;
                    bullet.OutsideRegion = 100f;
                }
                // Shared by all kinds: position, speed 5, direction, then start.
                bullet.GamePosition = position;
                bullet.Velocity = 5f;
                bullet.Direction = th_rnd;
                bullet.BeginningEffect = true;
                bullet.MyStart();

                th_rnd += (Mathf.PI * 2) / way;
            }
            SoundManager.Instance.SoundPlay("se_tan00a.wav");
        }
    }
    /// <summary>
    /// One-phase boss: only Ctrl1 is overridden, and it enters the spell stage at once with
    /// SpellcardHP 0.
    /// </summary>
    class BossChinchillaA1 : BossChinchilla
    {
        protected override void Ctrl1()
        {
            if (!OnSpell)
            {
                SpellcardHP = 0;
                OnSpell = true;
            }
            Armon = 0.22f;
            if (Time == 1)
            {
                // Time 1 sends it to x 0, y yMin + 130.
                DestPoint = new Vector2(0f, BoundRect.yMin + 130f);
            }
            else if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("A1.sry");
                DestPoint = new Vector2(0f, BoundRect.yMin + 130f);
                Time++;//１フレーム飛ばす
            }
            else if (Time == 151)
            {
                // Turns on the backdrop and a reddish warp tint; the base GiveEndEffect later
                // turns the warp off and white.
                BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new Color(0.94f, 0.5f, 0.5f);
            }
            //上下に移動
            else if (Time > 200)
            {
                MoveUpDown(120);
            }
            // Spawns the launcher once, as in BossChinchillaA2's first phase.
            if (180 < Time && Time <= 300 && TimeMain % 120 == 5)
            {
                Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Boss_ChinchillaShootA1>().MyStart();
            }
        }
    }
}
