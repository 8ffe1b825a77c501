namespace Shooting
{
    /// <summary>
    /// A boss: an enemy that takes damage through HealthPoint and Armon, phase by phase (Life).
    /// Starting it makes it the stage's boss.
    /// </summary>
    public class BaseBoss : BaseObject
    {
        /// <summary>Phases left; 0 or below is defeated.</summary>
        public int Life;

        public override void Init()
        {
            base.Init();
            Boss = this;
        }
    }
}
