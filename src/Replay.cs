using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Shooting
{
    /// <summary>
    /// Records a run and plays it back. A replay file (.rpy) holds one line of JSON, the header
    /// (ReplayInfo), then the keys held on each tick, 2 bytes a tick: the KeyData flags in their
    /// order, lowest bit first, little-endian. DataPosition is the byte offset in that key data.
    /// </summary>
    public class Replay
    {
        private MemoryStream Data = new MemoryStream();
        private bool Recording;
        public long DataPosition;
        /// <summary>Ticks recorded, and of those the ones in slow motion.</summary>
        public int Ticks;
        public int SlowTicks;

        /// <summary>Starts a new recording.</summary>
        public void CreatRpy()
        {
            Data = new MemoryStream();
            DataPosition = 0;
            Ticks = 0;
            SlowTicks = 0;
            Recording = true;
        }

        /// <summary>Stops recording; what was recorded stays, to be saved.</summary>
        public void CloseRpy()
        {
            Recording = false;
        }

        /// <summary>Drops what was recorded or loaded; the object can record again.</summary>
        public void Dispose()
        {
            Data = new MemoryStream();
            DataPosition = 0;
            Recording = false;
        }

        /// <summary>Adds one tick's keys to the recording.</summary>
        public void Record(KeyData keys, bool slow)
        {
            if (!Recording)
            {
                return;
            }
            int bits = 0;
            System.Reflection.FieldInfo[] fields = typeof(KeyData).GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                if ((bool)fields[i].GetValue(keys))
                {
                    bits |= 1 << i;
                }
            }
            Data.Position = DataPosition;
            Data.WriteByte((byte)bits);
            Data.WriteByte((byte)(bits >> 8));
            DataPosition += 2;
            Ticks++;
            if (slow)
            {
                SlowTicks++;
            }
        }

        /// <summary>The keys of the next tick of a loaded replay; none once its ticks have run out.</summary>
        public KeyData Play()
        {
            KeyData keys = new KeyData();
            if (DataPosition + 2 > Data.Length)
            {
                return keys;
            }
            byte[] two = new byte[2];
            Data.Position = DataPosition;
            Data.Read(two, 0, 2);
            DataPosition += 2;
            int bits = two[0] | two[1] << 8;
            object boxed = keys;
            System.Reflection.FieldInfo[] fields = typeof(KeyData).GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetValue(boxed, (bits & 1 << i) != 0);
            }
            return (KeyData)boxed;
        }

        /// <summary>Writes the recording to fileName with info as its header.</summary>
        public void SaveRpy(string fileName, ReplayInfo info)
        {
            string path = fileName.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream file = File.Create(path))
            {
                byte[] header = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(info) + "\n");
                file.Write(header, 0, header.Length);
                Data.WriteTo(file);
            }
        }

        /// <summary>Opens fileName for playback from its first tick.</summary>
        public void LoadRpy(string fileName)
        {
            byte[] all = File.ReadAllBytes(fileName.Replace('\\', Path.DirectorySeparatorChar));
            int start = System.Array.IndexOf(all, (byte)'\n') + 1;
            Data = new MemoryStream();
            Data.Write(all, start, all.Length - start);
            DataPosition = 0;
            Recording = false;
        }

        /// <summary>The header of fileName, or null when there is no such file.</summary>
        public static ReplayInfo ReadTitle(string fileName)
        {
            string path = fileName.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                return null;
            }
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
                return JsonConvert.DeserializeObject<ReplayInfo>(reader.ReadLine());
        }
    }
}
