using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TitleTests
    {
        [Fact]
        public void AKeyOnFrame30PlaysOkOnceAndAsksForTheMainMenu()
        {
            var log = Game.Start();
            Engine.LoadScene("Title");
            // Before frame 30, no input has been given and the ok sound has not played.
            Game.Run(29);
            Assert.DoesNotContain("sound: se_ok00", log);
            Game.Run(1, KeyCode.Z);
            Game.Run(1);
            // A second key after the scene change has been requested does not play the ok sound
            // again, as Assert.Single below shows.
            Game.Run(1, KeyCode.Return);
            Assert.Single(log, "sound: se_ok00");
            Assert.Contains("scene \"BerilMenuMain\" requested", log);
            // Requesting the menu also switches the engine's current scene name.
            Assert.Equal("BerilMenuMain", Engine.SceneName);
        }
    }
}
