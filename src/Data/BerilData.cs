namespace Shooting.Data
{
    /// <summary>
    /// Beril's growth and the parameters of the autopilot she flies. Skill points come from her
    /// level-ups; each one lets the autopilot look one tick further ahead.
    /// </summary>
    public class BerilData
    {
        public static BerilData Instance = new BerilData();

        public int SkillPoint;
        public bool BombEnabled = true;
        /// <summary>How many ticks ahead the autopilot tests the bullets.</summary>
        public int AILookAhead = 8;
        /// <summary>Extra hit radius the autopilot keeps from the bullets.</summary>
        public float AIMargin = 2f;

        public void SetAIPara()
        {
            AILookAhead = 8 + SkillPoint;
            AIMargin = 2f;
        }
    }
}
