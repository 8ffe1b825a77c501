using System;

namespace Shooting.Data
{
    /// <summary>
    /// A player's totals for one rank and plane.
    /// </summary>
    [Serializable]
    public class ClearHistory
    {
        public DifficultLevel Rank;
        public string MyPlaneFullName;
        /// <summary>Runs started.</summary>
        public int StartTimes;
        /// <summary>Ticks played, 60 a second.</summary>
        public long PlayingTime;
    }
}
