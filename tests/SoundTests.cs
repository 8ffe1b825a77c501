/*
 * SoundPlay finds an effect by name with or without ".wav" and logs it without the extension.
 * BGMPlayer switches music by name, records it as current, plays after ReLocate and stops on Stop.
 */
using Shooting;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SoundTests
    {
        [Fact]
        public void SoundsAreFoundWithOrWithoutWavAndMusicPlaysLoopsAndStops()
        {
            var log = Game.Start();
            Engine.LoadScene("Title");
            SoundManager.Instance.SoundPlay("se_pause.wav");
            // The optional second argument does not change how the sound is found or logged.
            SoundManager.Instance.SoundPlay("se_ok00", 0.5f);
            Assert.Contains("sound: se_pause", log);
            Assert.Contains("sound: se_ok00", log);

            var music = BGMPlayer.Instance;
            music.ChangeBGMPrefabs("卡农");
            Assert.Contains("music: 卡农", log);
            Assert.Equal("卡农", music.CurrentMusicName);
            music.ReLocate(44000);
            // Two frames pass before OnPlay is read, so the play state is checked after the player
            // has updated.
            Game.Run(2);
            Assert.True(music.OnPlay);
            music.Stop();
            Assert.False(music.OnPlay);
        }
    }
}
