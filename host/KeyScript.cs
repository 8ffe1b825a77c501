using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Which keys are held on which frames. One line a range: "30 Z" holds Z on frame 30,
    /// "40-90 LeftArrow Z" holds both on frames 40 to 90. Frames count from 1; # starts a comment.
    /// "200 pad Pad1" reports the pads named from frame 200 on; "-" is an empty name, a lost pad.
    /// </summary>
    public class KeyScript
    {
        readonly List<(int from, int to, KeyCode[] keys)> lines = new List<(int, int, KeyCode[])>();
        readonly List<(int from, string[] names)> pads = new List<(int, string[])>();

        public static KeyScript Parse(string text)
        {
            var script = new KeyScript();
            foreach (var raw in text.Split('\n'))
            {
                var line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var range = parts[0].Split('-');
                int from = int.Parse(range[0]), to = range.Length > 1 ? int.Parse(range[1]) : from;
                if (parts.Length > 1 && parts[1] == "pad")
                {
                    script.pads.Add((from, parts.Skip(2).Select(n => n == "-" ? "" : n).ToArray()));
                    continue;
                }
                var keys = new KeyCode[parts.Length - 1];
                for (int i = 1; i < parts.Length; i++) keys[i - 1] = Enum.Parse<KeyCode>(parts[i], true);
                script.lines.Add((from, to, keys));
            }
            return script;
        }

        public static KeyScript Load(string path) => path == null ? new KeyScript() : Parse(File.ReadAllText(path));

        public IEnumerable<KeyCode> HeldOn(int frame)
        {
            foreach (var (from, to, keys) in lines)
                if (frame >= from && frame <= to)
                    foreach (var key in keys) yield return key;
        }

        /// <summary>The pads a pad line names on that frame, or null.</summary>
        public string[] PadsOn(int frame) => pads.LastOrDefault(p => p.from == frame).names;
    }
}
