/*
 * Defines a second playable plane and its option type: fixed stats and power, a twin red main
 * shot, and four options that each chase a target during focused shooting. MyPlane_MistyB sets the
 * option speeds in Init, places formation points in SubPlaneCtrl, and fires the options every
 * fourth frame. SubPlane_MistyB.Shoot spawns MistySubBullet, whose end effect is a growing
 * particle that reuses its sprite and angle. SubPlane_MistyB.Ctrl replaces DestPoint with a point
 * beside the chosen target before base control runs.
 */
using UnityEngine;
using Shooting.Planes.Effect;

namespace Shooting.Planes.MyPlane
{
    /// <summary>
    /// Bullet fired by the options. Init gives it the fire sprite, a random starting angle and a
    /// transparency cap of 120, and its end effect is a short-lived particle.
    /// </summary>
    public class MistySubBullet : BaseMyBullet
    {
        public MistySubBullet()
        {
        }

        public override void Init()
        {
            base.Init();
            TxtureObject = SpriteManager.Instance.GetSprite("MistyFire");
            Damage = 3f;
            AngleWithDirection = true;
            // Random starting rotation in degrees, so consecutive bullets don't look alike.
            AngleDegree = Ran.Next(360f);
            MaxTransparent = 120;
            HiRes = true;
        }

        public override void GiveEndEffect()
        {
            // The particle copies the bullet's position, direction, sprite and angle so it carries
            // on from where the bullet ended, lasting 15 at speed 3.
            var Effect = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<ParticleBiger>();
            Effect.GamePosition = GamePosition;
            Effect.Velocity = 3f;
            Effect.Direction = Direction;
            Effect.Scale = 1.2f;
            Effect.LifeTime = 15;
            Effect.TxtureObject = TxtureObject;
            Effect.Angle = Angle;
            Effect.MaxTransparent = 80;
            Effect.Active = true;
            Effect.HiRes = true;
            Effect.MyStart();
        }
    }


    public class MyPlane_MistyB : BaseMyPlane
    {
        public MyPlane_MistyB()
        {
        }




        //------------------------------PreDefined Function------------------------------
        public override void Init()
        {
            base.Init();

            HighSpeed = 5f;
            LowSpeed = 2f;
            Region = 2f;
            MaxLife = 8;
            MaxSpell = 8;
            Name = "Misty";
            WeaponType = "B";
            Power = 400;
            HighItemScore = 10000;
            HiRes = true;
            // The four options get different top speeds, from 18 down to 9, so they trail the
            // plane at different rates. This code and the loop below need SubPlaneList to hold at
            // least four entries.
            SubPlaneList[0].MaxVelocity = 18f;
            SubPlaneList[1].MaxVelocity = 15f;
            SubPlaneList[2].MaxVelocity = 12f;
            SubPlaneList[3].MaxVelocity = 9f;
            // Each option's binding is cleared and its transform is detached from its parent, so
            // moving the plane's transform no longer carries the options along.
            for (int id = 0; id < 4; id++)
            {
                SubPlaneList[id].SetBinding(null, true);
                SubPlaneList[id].transform.parent = null;
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();
            // Power is set back to 400 after every base control step, so it stays fixed whatever
            // base.Ctrl changes.
            Power = 400;
        }

        public override void SubPlaneCtrl()
        {
            // Focused formation offsets the options toward negative y, the firing direction. No
            // ShootDirection is set here, so the options keep the -PI/2 set in
            // SubPlane_MistyB.Init.
            if (GlobalDataPackage.KClass.Key_Shift)
            {
                switch (PowerLevel)
                {
                    case 0:
                        break;
                    case 1:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y - 30f);
                        }
                        break;
                    case 2:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 15f, GamePosition.y - 30f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 15f, GamePosition.y - 30f);
                        }
                        break;
                    case 3:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y - 30f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 20f, GamePosition.y - 20f);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x - 20f, GamePosition.y - 20f);
                        }
                        break;
                    case 4:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 15f, GamePosition.y - 40f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 15f, GamePosition.y - 40f);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x - 45f, GamePosition.y - 40f);
                            SubPlaneList[3].DestPoint = new Vector2(GamePosition.x + 45f, GamePosition.y - 40f);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The normal formation is wider; at PowerLevel 4 the options line up level with
                // the plane at ±40 and ±80.
                switch (PowerLevel)
                {
                    case 0:
                        break;
                    case 1:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y - 40);
                        }
                        break;
                    case 2:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 25, GamePosition.y - 20);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 25, GamePosition.y - 20);
                        }
                        break;
                    case 3:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x, GamePosition.y - 40f);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 30f, GamePosition.y - 20f);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x - 30f, GamePosition.y - 20f);
                        }
                        break;
                    case 4:
                        {
                            SubPlaneList[0].DestPoint = new Vector2(GamePosition.x - 40f, GamePosition.y);
                            SubPlaneList[1].DestPoint = new Vector2(GamePosition.x + 40f, GamePosition.y);
                            SubPlaneList[2].DestPoint = new Vector2(GamePosition.x - 80f, GamePosition.y);
                            SubPlaneList[3].DestPoint = new Vector2(GamePosition.x + 80f, GamePosition.y);
                        }
                        break;
                    default:
                        break;
                }
            }

            // The same enable-and-park pattern as the other plane: options past PowerLevel are
            // switched off and held at the plane's position.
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
            // Every third frame fires two red bullets of damage 14, 7 units either side of the
            // plane.
            if (Time % 3 == 0)
            {
                SoundManager.Instance.SoundPlay("se_plst00");
                float temp = 7f;
                var bullet = Object.Instantiate(MyBul).GetComponent<BaseMyBullet>();
                bullet.GamePosition = GamePosition - new Vector2(temp, 0);
                bullet.Direction = -Mathf.PI / 2;
                bullet.Velocity = 30f;
                bullet.TxtureObject = SpriteManager.Instance.GetSprite("MistyBullet");
                bullet.Damage = 14f;
                bullet.HiRes = true;
                bullet.ColorType = BulletColorType.Red;
                bullet.MyStart();
                bullet = Object.Instantiate(MyBul).GetComponent<BaseMyBullet>();
                bullet.GamePosition = GamePosition + new Vector2(temp, 0);
                bullet.Direction = -Mathf.PI / 2;
                bullet.Velocity = 30f;
                bullet.TxtureObject = SpriteManager.Instance.GetSprite("MistyBullet");
                bullet.Damage = 14f;
                bullet.HiRes = true;
                bullet.ColorType = BulletColorType.Red;
                bullet.MyStart();
            }
            // Options fire every fourth frame, so options and main shot fire together every
            // twelfth frame.
            if (Time % 4 == 0)
            {
                for (int index = 0; index < PowerLevel; index++)
                {
                    SubPlaneList[index].Shoot();
                }
            }
        }
        public override void SpellShoot()
        {
        }
        public override void GiveGrazeEffect()
        {
            var effect = ObjectManager.Instance.Generate_BaseEffect(GamePosition, null, 0, 0);
            effect.TxtureObject = SpriteManager.Instance.GetSprite("ParticleStar3_2");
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
            var effect = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<EndMyPlane>();
            effect.GamePosition = GamePosition;
            effect.ParticleName = "ParticleStar3_2";
            effect.MyStart();
            SoundManager.Instance.SoundPlay("se_pldead00.wav", GamePosition.x / BoundRect.width);
        }
    }


    public class SubPlane_MistyB : BaseSubPlane
    {
        public SubPlane_MistyB()
        {
        }

        //------------------------------Variables------------------------------
        public BaseObject Target { get; set; }

        //------------------------------PreDefined Function------------------------------
        public override void Init()
        {
            base.Init();
            AngleWithDirection = false;
            MaxVelocity = 6f;
            AngularVelocityDegree = 5;
            // Options fire straight along -PI/2 unless this value is changed.
            ShootDirection = -Mathf.PI / 2;
        }

        public override void Shoot()
        {
            var bullet = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<MistySubBullet>();
            bullet.GamePosition = GamePosition;
            bullet.Direction = ShootDirection;
            // Option bullets travel at speed 8 with damage 2 and are drawn at a fixed quarter-turn
            // from their direction.
            bullet.Velocity = 8;
            bullet.Angle = Mathf.PI / 2;
            bullet.Damage = 2f;
            bullet.Transparent = 150f;
            bullet.ColorValue = new MyColor(255, 200, 200);
            bullet.AngleWithDirection = true;
            bullet.ColorType = BulletColorType.Red;
            bullet.HiRes = true;
            bullet.MyStart();
        }
        public override void Ctrl()
        {
            // Targeting runs only while Shift and Z are both held and shooting is enabled.
            // Otherwise the target is cleared and the formation point from SubPlaneCtrl stays in
            // use.
            if (GlobalDataPackage.KClass.Key_Shift && GlobalDataPackage.KClass.Key_Z && MyPlane.ShootEnabled)
            {
                // A boss inside the field that can be hit takes priority over any current target.
                if (Boss != null && Boss.GamePosition.x > BoundRect.xMin && Boss.GamePosition.x < BoundRect.xMax && Boss.GamePosition.y > BoundRect.yMin && Boss.GamePosition.y < BoundRect.yMax && Boss.HitEnabled)
                {
                    Target = Boss;
                }
                if (Target != null)
                {
                    if (Target.HealthPoint > 0)
                    {
                        // A target is dropped when its health reaches zero or when it leaves the
                        // field. The bottom 30 units of the field count as outside.
                        if (Target.GamePosition.x < BoundRect.xMin || Target.GamePosition.x > BoundRect.xMax || Target.GamePosition.y < BoundRect.yMin || Target.GamePosition.y > BoundRect.yMax - 30)
                        {
                            Target = null;
                        }
                    }
                    else
                    {
                        Target = null;
                    }
                }
                if (Target == null)
                {
                    // Falls back to the nearest hittable enemy within 400 units that has health
                    // under 20000 and lies inside the same bounds. Ties keep the earlier enemy,
                    // and if none qualifies Target stays null and DestPoint is left as it was.
                    double DisMin = 400;
                    foreach (var Enemy in EnemyPlaneList)
                    {
                        if (Enemy.HitEnabled && Enemy.HealthPoint < 20000)
                        {
                            if (Enemy.GamePosition.x < BoundRect.xMin || Enemy.GamePosition.x > BoundRect.xMax || Enemy.GamePosition.y < BoundRect.yMin || Enemy.GamePosition.y > BoundRect.yMax - 30)
                            {
                                continue;
                            }
                            double distemp = GetDistance(Enemy);
                            if (distemp < DisMin)
                            {
                                Target = Enemy;
                                DisMin = distemp;
                            }
                        }
                    }
                }
                if (Target != null)
                {
                    // The option sits 50 units toward positive y from the target, so its bullets,
                    // fired along -PI/2, travel toward the target.
                    DestPoint = new Vector2(Target.GamePosition.x, Target.GamePosition.y + 50);
                }
            }
            else
            {
                Target = null;

            }
            // Base control runs last so it sees any DestPoint set above.
            base.Ctrl();
        }
    }
}
