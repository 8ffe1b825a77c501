using System;

namespace Shooting.Data
{
    /// <summary>
    /// The high score for one rank and plane.
    /// </summary>
    [Serializable]
    public class ScoreHistory
    {
        public DifficultLevel Rank;
        public string MyPlaneFullName;
        public long Score;
    }
}
