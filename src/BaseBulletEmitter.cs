namespace Shooting
{
    /// <summary>
    /// Calls Shoot once a tick. One started while a boss fights ends, with GiveEndEffect, when that
    /// boss leaves or its phase (Life) changes.
    /// </summary>
    public class BaseBulletEmitter : BaseObject
    {
        private BaseBoss StartBoss;
        private int StartLife;

        public override void Init()
        {
            base.Init();
            UnRemoveable = true;
            StartBoss = Boss;
            if (StartBoss != null)
            {
                StartLife = StartBoss.Life;
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();
            if (!ReferenceEquals(StartBoss, null) && (StartBoss != Boss || Boss.Life != StartLife))
            {
                GiveEndEffect();
                LifeTime = 0;
                return;
            }
            Shoot();
        }
    }
}
