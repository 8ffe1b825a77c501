/*
 * Drives a laser emitter that copies its Boss's position on each Init and Ctrl call and fires
 * short radial lasers on a fixed rhythm. Shoot is active for Time 3004 to 4400 and from 5853 on.
 * Within those ranges it uses a 178-step cycle shifted by 7 and fires on fifteen listed phase
 * values. Each shot alternates which side of the origin the laser sits on. PointConvert2Vector2
 * maps field coordinates into BoundRect-relative space.
 */
using Barrage;
using Shooting.Planes.Bullet;
using UnityEngine;

namespace Shooting.Planes.BossA
{
    internal class Boss_ChinchillaShootB9 : BaseBulletEmitter
    {
        public override void Init()
        {
            base.Init();
            if (Boss == null) return;
            GamePosition = Boss.GamePosition;
        }

        public override void Ctrl()
        {
            base.Ctrl();
            if (Boss == null) return;
            GamePosition = Boss.GamePosition;
        }
        public override void Shoot()
        {
            if (Time >= 3004 && Time <= 4400 || Time >= 5853)
            {
                // Time 3175 gives (3175 - 3004 + 7) % 178 = 0 and fires. Time 3186 gives 11 and
                // fires. Time 3004 itself gives 7 and does not.
                if ((Time - 3004 + 7) % 178 == 0 || (Time - 3004 + 7) % 178 == 11 || (Time - 3004 + 7) % 178 == 22 || (Time - 3004 + 7) % 178 == 33 || (Time - 3004 + 7) % 178 == 44 || (Time - 3004 + 7) % 178 == 66 || (Time - 3004 + 7) % 178 == 77 || (Time - 3004 + 7) % 178 == 88 || (Time - 3004 + 7) % 178 == 100 || (Time - 3004 + 7) % 178 == 111 || (Time - 3004 + 7) % 178 == 122 || (Time - 3004 + 7) % 178 == 133 || (Time - 3004 + 7) % 178 == 144 || (Time - 3004 + 7) % 178 == 155 || (Time - 3004 + 7) % 178 == 166)
                {
                    // Mirrored flips before the side is chosen, so successive shots land 20 units
                    // to one side of the origin and then the other, each at y + 3.
                    Mirrored = !Mirrored;
                    // Without a boss, the emitter fires from its own position.
                    Vector2 origin = Boss == null ? GamePosition : Boss.GamePosition;
                    var setpoint = Mirrored ? new Vector2(origin.x + 20, origin.y + 3) : new Vector2(origin.x - 20, origin.y + 3);
                    Bullet_RadialLaser laser = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Bullet_RadialLaser>();
                    laser.GamePosition = setpoint;
                    // PI * 90 / 180 is PI / 2, the same direction for every laser.
                    laser.Direction = Mathf.PI * 90f / 180;
                    laser.MyStart();
                    laser.ColorType = 13;
                    laser.LifeTime = 22;
                    laser.UnmatchedTime = 0;
                    laser.SetType("Laser0_" + laser.ColorType, laser.ColorType, 1, 310);
                    laser.MaxScaleW = 155f / 128;
                    laser.MaxScaleL = 2;
                    laser.ScaleLength = 2;
                    laser.ScaleVW = 0.1f;
                    laser.ScaleWidth = 0.2f;
                    laser.BeginningEffect = true;
                    // The laser is bound to this emitter, which is the object that keeps following
                    // the boss.
                    laser.SetBinding(this, true);
                    SoundManager.Instance.SoundPlay("se_lazer01.wav");
                }
            }
        }

        protected Vector2 PointConvert2Vector2(float x, float y)
        {
            // For example, (BoundRect.width / 2, 130) maps to (0, BoundRect.yMin + 130).
            return new Vector2(x - BoundRect.width / 2, BoundRect.yMin + y);
        }
    }
}
