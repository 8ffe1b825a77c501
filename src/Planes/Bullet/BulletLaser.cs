namespace Shooting.Planes.Bullet
{
    /// <summary>
    /// A straight laser centred on its position along Direction: its hit ellipse is ScaleLength
    /// long and ScaleWidth wide (times Region). It starts with no length; the code that fires it
    /// grows it to DesScaleLength and DesScaleWidth.
    /// </summary>
    public class BulletLaser : BaseBullet_Touhou
    {
        public float DesScaleLength = 1f;
        public float DesScaleWidth = 1f;

        public override void Init()
        {
            base.Init();
            AngleWithDirection = true;
            ScaleLength = 0f;
        }
    }
}
