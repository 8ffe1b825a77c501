using System.IO;
using System.Linq;
using Shooting;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ReplayTests
    {
        static bool Printed(System.Collections.Generic.List<string> log, string text) => log.Any(l => l.EndsWith(text));
        static string LastSelected(System.Collections.Generic.List<string> log) => log.Last(l => l.Contains("selected:")).Split("] ")[1];

        [Fact]
        public void ARunSavedToSlot3PlaysAgainToTheSameEndAndTheListReopensOnIt()
        {
            // Title, stage select, A-1 flown by the autopilot to its clear.
            var log = Game.Host("Title", null, "30 Z\n200 Z\n240 Z\n", 300);
            Game.RunUntil(log, "selected: Button_GoToNext", 5000, KeyCode.Z, KeyCode.C);
            var run = GlobalDataPackage.PresentStageData;
            int clearTick = run.TimeMain;
            long score = run.MyPlane.Score;

            // Save replay, slot 3, then back to the main menu; it reopens stage select, which Cancel leaves.
            Game.Press(30, KeyCode.DownArrow, KeyCode.Z);
            Game.Press(30, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            Assert.True(File.Exists("Replay/bXm_03.rpy"));
            Game.Press(30, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            Game.RunUntil(log, "selected: A-1", 200);
            Game.Press(60, KeyCode.X);

            // Replay: slot 3 is described, the others are empty.
            Game.Press(60, KeyCode.DownArrow, KeyCode.Z);
            Assert.Contains(log, l => l.Contains("text Text: 03 " + System.Environment.UserName));
            Assert.True(Printed(log, "text Text: 25 -------- -------- ----- ------ ---------- --- -----"));
            Game.Press(0, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            Game.RunUntil(log, "selected: Button_Restart", 5000);
            var replay = GlobalDataPackage.PresentStageData;
            Assert.True(replay.OnReplay);
            Assert.Equal(clearTick, replay.TimeMain);
            Assert.Equal(score, replay.MyPlane.Score);

            // Return: the list reopens on slot 3; Cancel goes back to the main menu.
            Game.Press(60, KeyCode.DownArrow, KeyCode.Z);
            Game.RunUntil(log, "selected: Replay\\bXm_03.rpy", 200);
            Game.Press(60, KeyCode.X);
            Assert.Equal("selected: Replay", LastSelected(log));
        }
    }
}
