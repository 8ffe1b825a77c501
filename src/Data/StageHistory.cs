using System;

namespace Shooting.Data
{
    /// <summary>
    /// A player's record of one stage for one rank and plane.
    /// </summary>
    [Serializable]
    public class StageHistory
    {
        public DifficultLevel Rank;
        public string MyPlaneFullName;
        public string StageName;
        public int StartTimes;
        public int ClearTimes;
        public long HiScore;
        /// <summary>The fewest lives lost in a clear; -1 before the first clear.</summary>
        public int MinMiss = -1;

        /// <summary>
        /// Takes in a cleared run: its score and lives lost, and the high score of its rank and plane.
        /// A live run's score goes up to the online clear ranking, with the date of the clear.
        /// </summary>
        public void UpdateHistory(StageDataPackage data)
        {
            long score = data.MyPlane.Score;
            if (!data.OnReplay && SteamManager.Initialized)
            {
                SteamManager.Instance.SteamLeaderBoard.CheckAndUploadScore((int)score, (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMinutes);
            }
            HiScore = Math.Max(HiScore, score);
            if (MinMiss < 0 || data.MyPlane.MissTimes < MinMiss)
            {
                MinMiss = data.MyPlane.MissTimes;
            }
            if (data.S_History != null && data.S_History.Count > 0 && score > data.S_History[0].Score)
            {
                data.S_History[0].Score = score;
            }
        }

        /// <summary>The row of the records screen: name, clears/starts, high score, fewest misses.</summary>
        public string Data2DrawString()
        {
            return StageName.PadRight(6) + (ClearTimes + "/" + StartTimes).PadRight(10) + HiScore.ToString().PadLeft(10)
                + (MinMiss < 0 ? "    -" : MinMiss.ToString().PadLeft(5));
        }
    }
}
