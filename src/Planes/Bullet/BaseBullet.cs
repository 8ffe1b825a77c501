/*
 * A bullet that starts highlighted and dims each frame, and that checks hits only against the
 * player's plane.
 */
using Barrage;
using Shooting.Planes.Bullet;
using UnityEngine;
namespace Shooting.Planes.Bullet
{
    public class BaseBullet : BaseBullet_Touhou
    {
        int highLightValue;
        /// <summary>
        /// Clamped to 0–255 on every set.
        /// </summary>
        public int HighLightValue
        {
            get
            {
                return highLightValue;
            }
            set
            {
                if (value < 0)
                {
                    highLightValue = 0;
                }
                else if (value > 255)
                {
                    highLightValue = 255;
                }
                else
                {
                    highLightValue = value;
                }
            }
        }

        public override void Init()
        {
            base.Init();
            HighLightValue = 200;
        }

        public override void Ctrl()
        {
            base.Ctrl();
            if (HighLightValue > 0)
            {
                // Fades by 10 per frame from the 200 set in Init, reaching 0 after 20 frames.
                HighLightValue -= 10;
            }
            else
            {
                HighLightValue = 0;
            }
        }

        public override void HitCheckAll()
        {
            // No check while the plane's HitEnabled is false; a hit calls PreMiss.
            if (MyPlane.HitEnabled)
            {
                if (HitCheck(MyPlane))
                {
                    MyPlane.PreMiss();
                }
            }
        }
    }
}
