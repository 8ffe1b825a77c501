/*
 * Defines a laser that grows its length, then its width, toward the DesScale targets. It flickers
 * its transparency, fades over its last 50 steps, and can hit the player only before that fade.
 */
using UnityEngine;

namespace Shooting.Planes.Bullet
{
    internal class BulletYukaLaser : BulletLaser
    {
        public override void Init()
        {
            base.Init();
            ScaleWidth = 0.05f;
            Active = true;
            LifeTime = 500;
            ColorValue = new MyColor(255, 120, 80);
            UnRemoveable = true;
            Angle = 0;
        }

        public override void Ctrl()
        {
            base.Ctrl();
            // The hit region is a quarter of the texture width scaled by 0.7. For example, width
            // 256 gives 44.
            Region = (int)(TxtureObject.textureRect.width / 2
                / 2 * 0.7f);
            // Width starts growing only after the length has reached DesScaleLength.
            if (ScaleLength < DesScaleLength)
                ScaleLength += 0.05f;
            else if (ScaleWidth < DesScaleWidth)
                ScaleWidth += 0.05f;
            if (Time < LifeTime - 50)
                Transparent = 150 + Ran.Next(40f);
            else
                Transparent = (LifeTime - Time) * 2 - 20 + Ran.Next(40f);
        }

        public override void HitCheckAll()
        {
            if (MyPlane.HitEnabled && HitCheck(MyPlane) && Time < LifeTime - 50)
            {
                MyPlane.PreMiss();
            }
        }
    }
}
