using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Shooting.Planes.CS;

namespace Shooting
{
    /// <summary>
    /// A barrage script (.brg or .mbg), as CSEmitterController runs it. Plain text, one emitter a
    /// line: an EmitterMode (Bullet, StraightLaser, RadialLaser or Enemy) and key=value pairs, with
    /// # starting a comment. Ticks count on the controller's clock, angles are degrees (90 is down)
    /// and positions are relative to the controller. The keys, all optional:
    ///   from, to, every   fires on ticks from..to (to defaults to from), every n ticks (1)
    ///   ways              shots a volley (1)
    ///   angle, range      the volley's direction, and the degrees its shots spread over, centred
    ///                     on it (0); 360 makes a ring
    ///   spin              degrees the direction turns after each volley
    ///   aim               1: angle (0 unless given) counts from the direction to the player's plane
    ///   x, y              offset of the shots; at=n fires from the script's n-th enemy instead (0 first)
    ///   speed, time1, speed1, time2, speed2   speed, and its steps on the shot's own ticks;
    ///                     for a RadialLaser, time1 is how long it only warns
    ///   sprite, color, region, life           look, colour type, hit radius, ticks it lives
    ///   length, width     lasers: the scales a StraightLaser grows to, or a RadialLaser's size
    ///   type, hp, items   enemies: EnemyType, health, drops as ItemType*count,ItemType*count
    /// For example: Bullet from=30 to=300 every=30 ways=12 range=360 speed=3 sprite=bmBullet0_13
    /// </summary>
    public class CS_Data
    {
        public class Emitter
        {
            public EmitterMode Mode;
            public int From = 1, To = -1, Every = 1, Ways = 1, At = -1, Time1, Time2, Life, HP, Aim;
            public float Angle = 90, Range, Spin, X, Y, Speed, Speed1, Speed2, Region, Length = 1, Width = 1;
            public byte Color;
            public string Sprite, Items;
            public EnemyType Type;
        }

        public string Name;
        public List<Emitter> Emitters = new List<Emitter>();
        /// <summary>The last tick any emitter fires on.</summary>
        public int LastTick;

        /// <summary>Reads the script file at path (backslashes allowed).</summary>
        public CS_Data(string filePath)
            : this(File.ReadAllText(filePath.Replace('\\', Path.DirectorySeparatorChar)), filePath)
        {
        }

        public CS_Data(string content, string path)
        {
            Name = path;
            foreach (string raw in content.Split('\n'))
            {
                string[] words = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                Emitter e = new Emitter { Mode = (EmitterMode)Enum.Parse(typeof(EmitterMode), words[0], true) };
                for (int i = 1; i < words.Length; i++)
                {
                    string[] pair = words[i].Split('=');
                    FieldInfo f = typeof(Emitter).GetField(pair[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (f == null || pair.Length != 2)
                    {
                        throw new InvalidDataException(path + ": unknown " + words[i]);
                    }
                    f.SetValue(e, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, pair[1], true)
                        : Convert.ChangeType(pair[1], f.FieldType, CultureInfo.InvariantCulture));
                }
                if (e.Aim != 0 && !Array.Exists(words, w => w.StartsWith("angle=", StringComparison.OrdinalIgnoreCase)))
                {
                    e.Angle = 0;
                }
                if (e.To < e.From)
                {
                    e.To = e.From;
                }
                LastTick = Math.Max(LastTick, e.To);
                Emitters.Add(e);
            }
        }
    }
}
