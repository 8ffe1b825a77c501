namespace Shooting.Planes.MyPlane
{
    /// <summary>
    /// A shot of the player: it hits the first enemy or boss it touches for Damage, reduced by the
    /// target's Armon, and ends there.
    /// </summary>
    public class BaseMyBullet : BaseObject
    {
        public float Damage = 10f;
        public BulletColorType ColorType;

        public BaseMyBullet()
        {
            Region = 8f;
        }

        public override void HitCheckAll()
        {
            foreach (BaseObject target in EnemyPlaneList)
            {
                if (target.HitEnabled && target.HealthPoint > 0 && HitCheck(target))
                {
                    target.TakeDamage(Damage);
                    GiveEndEffect();
                    LifeTime = 0;
                    return;
                }
            }
        }

        /// <summary>A spark in the shot's colour where it hit.</summary>
        public override void GiveEndEffect()
        {
            BaseEffect spark = ObjectManager.Instance.Generate_BaseEffect(GamePosition, null, 2f, Direction, true);
            spark.TxtureObject = TxtureObject;
            spark.ColorValue = ColorType == BulletColorType.Red ? new MyColor(255, 120, 120) : ColorValue;
            spark.TransparentVelocity = -40f;
            spark.MyStart();
        }
    }
}
