namespace Shooting.Planes.MyPlane
{
    /// <summary>
    /// Beril's bomb: a seal on the plane that grows for 150 ticks, clears the enemy bullets it
    /// covers and hurts the enemies in it every tick.
    /// </summary>
    public class FantasySeal : BaseObject
    {
        public float Damage = 4f;

        public override void Init()
        {
            base.Init();
            GamePosition = MyPlane.GamePosition;
            LifeTime = 150;
            UnRemoveable = true;
            Active = true;
            SoundManager.Instance.SoundPlay("se_nep00.wav");
        }

        public override void Ctrl()
        {
            base.Ctrl();
            GamePosition = MyPlane.GamePosition;
            Region = System.Math.Min(Time * 4, 120);
            if (Time > LifeTime - 30)
            {
                Transparent = (LifeTime - Time) * 8;
            }
        }

        public override void HitCheckAll()
        {
            foreach (BaseObject bullet in ObjectManager.Instance.EnemyBulletList)
            {
                if (!bullet.UnRemoveable && HitCheck(bullet))
                {
                    bullet.LifeTime = 0;
                }
            }
            foreach (BaseObject enemy in EnemyPlaneList)
            {
                if (enemy.HitEnabled && HitCheck(enemy))
                {
                    enemy.TakeDamage(Damage);
                }
            }
        }
    }
}
