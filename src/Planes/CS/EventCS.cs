using Barrage;
using Shooting.Planes.Bullet;

namespace Shooting.Planes.CS
{
    /// <summary>
    /// A bullet event: from the bullet's tick changetime on, while what contype reads stands to
    /// condition as opreator says, the property changename is changed to res (see BarrageData).
    /// </summary>
    public class EventCS
    {
        public BarrageData.ChangeMode changemode;
        public int changetime;
        public BarrageData.ChangeType changetype;
        public BarrageData.Condition contype;
        public float condition;
        public BarrageData.Operator opreator;
        public int changename;
        public float res;
        private bool Done;

        public void Run(BaseBullet_Touhou bullet)
        {
            if (Done || bullet.Time < changetime)
            {
                return;
            }
            float subject = bullet.HitEnabled ? 1 : 0;
            if (subject != condition)
            {
                return;
            }
            if (changename == (int)BarrageData.ElementName.Matrial)
            {
                bullet.Material = (int)res;
            }
            Done = true;
        }
    }
}
