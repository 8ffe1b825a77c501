using System;
using System.Collections.Generic;

namespace Shooting
{
    /// <summary>
    /// The header of a replay: who played what, when, and how it ended.
    /// </summary>
    [Serializable]
    public class ReplayInfo
    {
        public string PlayerName;
        public string Date;
        public string Time;
        public string MyPlaneName;
        public string WeaponType;
        public string StartStage;
        public string LastStage;
        /// <summary>Share of the ticks played in slow motion, in percent.</summary>
        public string SlowRate;
        public DifficultLevel Rank;
        public Language Lang;
        /// <summary>The seed Ran was given at the start.</summary>
        public int Seed;
        /// <summary>The plane at the start of each stage, and last at the end of the run.</summary>
        public List<ReplayPlaneData> MyPlaneData = new List<ReplayPlaneData>();
    }
}
