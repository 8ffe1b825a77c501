using System.Collections.Generic;
using System.IO;

namespace StoryData
{
    /// <summary>
    /// A story script (.sry) from the Story folder: plain UTF-8 text, one line shown at a time, as
    /// written ("Speaker: words"). Blank lines and lines starting with # are left out.
    /// </summary>
    public class StoryDataPackage
    {
        public List<string> Lines = new List<string>();

        public static StoryDataPackage Load(string fileName)
        {
            StoryDataPackage data = new StoryDataPackage();
            foreach (string line in File.ReadAllLines(Path.Combine("Story", fileName)))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                {
                    data.Lines.Add(line.Trim());
                }
            }
            return data;
        }
    }
}
