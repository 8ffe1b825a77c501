using System;

namespace Shooting
{
    /// <summary>
    /// The player's plane as a replay keeps it: at the start of a stage, and at the end of the run.
    /// </summary>
    [Serializable]
    public class ReplayPlaneData
    {
        public float PosX;
        public float PosY;
        public int Life;
        public int Spell;
        public int Power;
        public long Score;
        public int Graze;
        public int BluePoint;
        public int NextBluePoint;
        public int GreenPoint;
        public int NextGreenPoint;
        public int RepAITime;
        /// <summary>Where in the replay's key data this stage's ticks begin.</summary>
        public long DataPosition;
    }
}
