using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Shooting
{
    /// <summary>
    /// Checks a folder of barrage scripts against its MD5 list: one line a file, the MD5 in hex,
    /// then the file's path under the folder (with backslashes), as md5sum writes them.
    /// </summary>
    public class CheckBarrageFile
    {
        private readonly Dictionary<string, string> Sums = new Dictionary<string, string>();

        /// <summary>How many files the list names.</summary>
        public int FileCount
        {
            get { return Sums.Count; }
        }

        public void LoadTextMD5(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                string[] parts = line.Trim().Split((char[])null, 2, System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                {
                    Sums[parts[1].TrimStart('*')] = parts[0].ToLowerInvariant();
                }
            }
        }

        /// <summary>True when every listed file is in the folder with the listed MD5.</summary>
        public bool CheckFolderMD5(string folder)
        {
            using (MD5 md5 = MD5.Create())
            {
                foreach (KeyValuePair<string, string> sum in Sums)
                {
                    string path = (folder + sum.Key).Replace('\\', Path.DirectorySeparatorChar);
                    if (!File.Exists(path))
                    {
                        return false;
                    }
                    string hash = System.BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", "").ToLowerInvariant();
                    if (hash != sum.Value)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
