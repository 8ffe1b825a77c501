namespace Shooting.Planes.Bullet
{
    /// <summary>
    /// An enemy bullet whose speed steps to Velocity1 on its tick Time1, then to Velocity2 on Time2.
    /// </summary>
    public class Bullet_Touhou_01 : BaseBullet_Touhou
    {
        public int Time1;
        public float Velocity1;
        public int Time2;
        public float Velocity2;

        public override void Ctrl()
        {
            base.Ctrl();
            if (Time == Time1)
            {
                Velocity = Velocity1;
            }
            if (Time == Time2)
            {
                Velocity = Velocity2;
            }
        }
    }
}
