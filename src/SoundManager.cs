using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Singleton that loads the sound effects of the SE folder once at startup and plays them by name.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance = null;
        public Dictionary<string, AudioClip> ClipDic = new Dictionary<string, AudioClip>();
        private AudioSource Source;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                Source = gameObject.AddComponent<AudioSource>();
                foreach (string f in Directory.GetFiles("SE", "*.wav"))
                {
                    AudioClip clip = LoadWav(f);
                    ClipDic[clip.name] = clip;
                }
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public void SoundPlay(string name)
        {
            SoundPlay(name, 0);
        }

        /// <param name="pan">-1 is left, 1 is right.</param>
        public void SoundPlay(string name, float pan)
        {
            // Callers name a sound with or without ".wav".
            if (ClipDic.TryGetValue(Path.GetFileNameWithoutExtension(name), out AudioClip clip))
            {
                Source.panStereo = pan;
                Source.volume = GlobalDataPackage.SettingData.SEVolume / 100f;
                Source.PlayOneShot(clip);
            }
            else
            {
                Debug.LogError("sound not found: " + name);
            }
        }

        /// <summary>
        /// Reads the length, rate and channels of a PCM .wav file (8 or 16 bits a sample) into a clip
        /// named after the file.
        /// </summary>
        public static AudioClip LoadWav(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            int channels = 1, rate = 44100, bits = 16;
            // Chunks follow the 12-byte RIFF header: a 4-letter id, a 32-bit size, the data.
            for (int pos = 12; pos + 8 <= b.Length; )
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int size = BitConverter.ToInt32(b, pos + 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(b, pos + 10);
                    rate = BitConverter.ToInt32(b, pos + 12);
                    bits = BitConverter.ToInt16(b, pos + 22);
                }
                else if (id == "data")
                {
                    int samples = Math.Min(size, b.Length - pos - 8) / (bits / 8) / channels;
                    return AudioClip.Create(Path.GetFileNameWithoutExtension(path), samples, channels, rate, false);
                }
                pos += 8 + size + size % 2;
            }
            throw new InvalidDataException(path + " holds no wave data");
        }
    }
}
