using UnityEngine;

namespace Shooting.Planes.Bullet
{
    /// <summary>
    /// A laser that reaches from its position along Direction. Its width grows by ScaleVW a tick up
    /// to MaxScaleW, its length likewise up to MaxScaleL; for its first UnmatchedTime ticks it is
    /// only a warning line and hits nothing.
    /// </summary>
    public class Bullet_RadialLaser : BaseBullet_Touhou
    {
        public float MaxScaleW = 1f;
        public float MaxScaleL = 1f;
        public float ScaleVW = 0.1f;
        public int UnmatchedTime;
        /// <summary>Length in pixels at ScaleLength 1.</summary>
        private float Length = 256f;

        public override void Init()
        {
            base.Init();
            UnRemoveable = true;
        }

        /// <summary>The sprite, the colour, the half width and the length in pixels at scale 1.</summary>
        public void SetType(string spriteName, byte colorType, int region, int length)
        {
            TxtureObject = SpriteManager.Instance.GetSprite(spriteName);
            ColorType = colorType;
            Region = region;
            Length = length;
        }

        public override void Ctrl()
        {
            base.Ctrl();
            ScaleWidth = Mathf.Min(ScaleWidth + ScaleVW, MaxScaleW);
            ScaleLength = Mathf.Min(ScaleLength + ScaleVW, MaxScaleL);
        }

        public override void HitCheckAll()
        {
            if (Time <= UnmatchedTime || !MyPlane.HitEnabled)
            {
                return;
            }
            // The ellipse around the laser's middle, as long as the laser and Region * ScaleWidth wide.
            float half = Length * ScaleLength / 2;
            BulletInfo info = new BulletInfo(this, true);
            info.GamePosition = GamePosition + new Vector2(Mathf.Cos(Direction), Mathf.Sin(Direction)) * half;
            info.Region = half;
            info.Scale = 1;
            info.ScaleLength = 1;
            info.ScaleWidth = Region * ScaleWidth / half;
            info.AngleWithDirection = true;
            info.Angle = 0;
            if (info.HitCheck(new BulletInfo(MyPlane, false)))
            {
                MyPlane.PreMiss();
            }
        }
    }
}
