/*
 * Checks Settings.LoadORCreate. With no file it writes one and returns defaults, and a saved
 * object reads back with its changed fields. A file that fails to parse is logged and overwritten
 * with defaults, while a file holding JSON null yields defaults with nothing logged.
 */
using System.IO;
using Shooting;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        [Fact]
        public void AMissingFileIsCreatedWithDefaultsAndASavedOneIsReadBack()
        {
            Game.Start();
            // The file is deleted first so the defaults come from creation, not from an earlier
            // test's save.
            File.Delete(Settings.FileName);
            var created = Settings.LoadORCreate();
            Assert.True(File.Exists(Settings.FileName));
            Assert.Equal(Language.CN, created.Lang);
            Assert.Equal(100, created.BGMVolume);
            Assert.Equal(KeyCode.LeftShift, created.KeyMap.Slow);
            Assert.Equal(KeyCode.JoystickButton11, created.JosStickMap.Pause);

            created.Lang = Language.JP;
            created.SEVolume = 55;
            created.KeyMap.Shoot = KeyCode.A;
            created.JosStickMap.Type = JoyStickType.Xbox;
            // The changes span top-level fields and both key maps, so Save and load must carry the
            // nested maps too.
            created.Save();
            var read = Settings.LoadORCreate();
            Assert.Equal(Language.JP, read.Lang);
            Assert.Equal(55, read.SEVolume);
            Assert.Equal(KeyCode.A, read.KeyMap.Shoot);
            Assert.Equal(JoyStickType.Xbox, read.JosStickMap.Type);
        }

        [Fact]
        public void ACorruptFileIsReportedAndReplacedByDefaultsAndANullOneSilently()
        {
            var log = Game.Start();
            File.WriteAllText(Settings.FileName, "{ not json");
            // Unparseable text falls back to the defaults, where SEVolume is 20.
            Assert.Equal(20, Settings.LoadORCreate().SEVolume);
            Assert.Contains("error: fail to load Settings.dat", log);
            // The corrupt file is replaced on disk by the defaults serialized as JSON.
            Assert.Contains("\"SEVolume\":20", File.ReadAllText(Settings.FileName));

            log.Clear();
            File.WriteAllText(Settings.FileName, "null");
            Assert.Equal(255, Settings.LoadORCreate().ItemTrans);
            // Content that parses to null is treated like a missing file, with nothing logged.
            Assert.Empty(log);
        }
    }
}
