using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Shooting.Data
{
    /// <summary>
    /// The player's records, kept as JSON in PlayerData.dat: for every rank and plane the totals,
    /// the high score and a record of each practice day (A-1 to A-7, then B-1 to B-9) and of St0.
    /// </summary>
    [Serializable]
    public class PlayerData_Touhou
    {
        public static readonly string FileName = "PlayerData.dat";
        public static readonly string[] StageNames =
            { "A-1", "A-2", "A-3", "A-4", "A-5", "A-6", "A-7", "B-1", "B-2", "B-3", "B-4", "B-5", "B-6", "B-7", "B-8", "B-9", "St0" };

        public List<ClearHistory> C_History = new List<ClearHistory>();
        public List<ScoreHistory> S_History = new List<ScoreHistory>();
        public List<StageHistory> St_History = new List<StageHistory>();
        /// <summary>The endurance record, in ticks survived.</summary>
        public int AITime;

        public void Save()
        {
            File.WriteAllText(FileName, JsonConvert.SerializeObject(this));
        }

        /// <summary>The saved records, or new empty ones saved at once when there are none or they cannot be read.</summary>
        public static PlayerData_Touhou LoadORCreate()
        {
            if (File.Exists(FileName))
            {
                try
                {
                    PlayerData_Touhou data = JsonConvert.DeserializeObject<PlayerData_Touhou>(File.ReadAllText(FileName));
                    if (data != null)
                    {
                        return data;
                    }
                }
                catch
                {
                    MessageBox.Show("fail to load " + FileName);
                }
            }
            PlayerData_Touhou created = new PlayerData_Touhou();
            foreach (DifficultLevel rank in Enum.GetValues(typeof(DifficultLevel)))
            {
                foreach (MyPlaneFullName plane in Enum.GetValues(typeof(MyPlaneFullName)))
                {
                    created.C_History.Add(new ClearHistory { Rank = rank, MyPlaneFullName = plane.ToString() });
                    created.S_History.Add(new ScoreHistory { Rank = rank, MyPlaneFullName = plane.ToString() });
                    foreach (string stage in StageNames)
                    {
                        created.St_History.Add(new StageHistory { Rank = rank, MyPlaneFullName = plane.ToString(), StageName = stage });
                    }
                }
            }
            created.Save();
            return created;
        }

        /// <summary>
        /// Whether the stage is open: the A days always; B-1 once A-7 is cleared; B-2 to B-7 once the
        /// day before is cleared losing at most one life; B-8 and B-9 once it is cleared losing none.
        /// </summary>
        public bool CheckStageEnable(string stageName, string planeFullName, DifficultLevel rank)
        {
            if (!stageName.StartsWith("B-"))
            {
                return true;
            }
            int day = Convert.ToInt32(stageName.Substring(2));
            string before = day == 1 ? "A-7" : "B-" + (day - 1);
            StageHistory record = St_History.Find(x => x.Rank == rank && x.MyPlaneFullName == planeFullName && x.StageName == before);
            if (record == null || record.ClearTimes <= 0)
            {
                return false;
            }
            return day == 1 || record.MinMiss <= (day >= 8 ? 0 : 1);
        }
    }
}
