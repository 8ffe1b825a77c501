using System.IO;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Singleton that plays one looping music track at a time from a .wav file.
    /// </summary>
    public class BGMPlayer : MonoBehaviour
    {
        public static BGMPlayer Instance = null;
        public string CurrentMusicName { get; private set; } = string.Empty;
        /// <summary>The stage clock when the track started.</summary>
        public int StartTick { get; private set; }
        private AudioSource Source;
        private int volume = 100;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                Source = gameObject.AddComponent<AudioSource>();
                Source.loop = true;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public bool OnPlay
        {
            get { return Source.isPlaying; }
        }

        public float Pitch
        {
            get { return Source.pitch; }
            set { Source.pitch = value; }
        }

        /// <summary>
        /// 0 to 100, scaled by the BGM volume of the settings.
        /// </summary>
        public int Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                Source.volume = volume / 100f * GlobalDataPackage.SettingData.BGMVolume / 100f;
            }
        }

        /// <summary>
        /// Plays the named track of the BGM folder.
        /// </summary>
        public void ChangeBGMPrefabs(string name)
        {
            ChangeBGM("BGM\\" + name, 0, 0, 0, 0);
        }

        /// <summary>
        /// Plays the track at path (no extension) from its start at full volume. What the four
        /// numbers mean cannot be told from the callers, so they change nothing.
        /// </summary>
        public void ChangeBGM(string path, int a, int b, int c, int d)
        {
            Source.clip = SoundManager.LoadWav(path.Replace('\\', Path.DirectorySeparatorChar) + ".wav");
            CurrentMusicName = Source.clip.name;
            StartTick = GlobalDataPackage.PresentStageData == null ? 0 : GlobalDataPackage.PresentStageData.TimeMain;
            Volume = 100;
            Source.timeSamples = 0;
            Source.Play();
        }

        /// <summary>
        /// Moves the track to a sample (44100 a second), to keep it in step with the stage clock.
        /// </summary>
        public void ReLocate(int samples)
        {
            Source.timeSamples = samples;
        }

        public void Stop()
        {
            Source.Stop();
        }
    }
}
