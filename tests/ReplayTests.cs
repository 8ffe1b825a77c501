/*
 * Drives the game through the Game test host to check replays end to end. A run on a fixed seed is
 * saved to a slot file under Replay and played back to the same end state. The tests also check
 * that playback keys change how many ticks pass per frame, that an unreadable header lists as an
 * empty slot, that a cleared day offers its tutorial replay, and that a game-over replay ends
 * without Try again or Save. Menus are steered with Game.Press, and Game.RunUntil waits for a log
 * line, so the order of presses follows each menu's layout.
 */
using System.IO;
using System.Linq;
using Shooting;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ReplayTests
    {
        /// <summary>
        /// Takes the last log line containing "selected:" and returns the part after the first "]
        /// ", which drops the bracketed prefix each log line carries; Last throws if no such line
        /// exists.
        /// </summary>
        static string LastSelected(System.Collections.Generic.List<string> log) => log.Last(l => l.Contains("selected:")).Split("] ")[1];

        [Fact]
        public void ARunSavedToSlot3PlaysAgainWithSkipHeldToTheSameEndAndTheListReopensOnIt()
        {
            // Title, stage select, A-1 on a fixed seed, flown by the autopilot to its clear.
            var log = Game.Host("Title", null, "30 Z\n200 Z\n240 Z\n", 240);
            // The stage scene must have loaded before the seed below is set, or its stage data
            // would not be the one that plays.
            Game.RunUntil(log, "scene \"Section A\" loaded", 200);
            var run = GlobalDataPackage.PresentStageData;
            // Both the live seed and the seed stored in the replay info are set, so the run and
            // the replay saved from it draw the same random sequence.
            run.Seed = run.RepInfo.Seed = 2;
            // Z and C are held for up to 5000 frames, until the clear menu focuses its Go to next
            // button.
            Game.RunUntil(log, "selected: Button_GoToNext", 5000, KeyCode.Z, KeyCode.C);
            // The end state is kept as one tuple so the playback can be compared with it in a
            // single Assert.Equal.
            var end = (run.TimeMain, run.MyPlane.Score, run.MyPlane.Life, run.MyPlane.Power);

            // Save replay, slot 3, then back to the main menu; it reopens stage select, which Cancel leaves.
            Game.Press(30, KeyCode.DownArrow, KeyCode.Z);
            // Two steps down lands on slot 3, whose file name carries the slot number as 03.
            Game.Press(30, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            Assert.True(File.Exists("Replay/bXm_03.rpy"));
            // Returning to the main menu brings up stage select with A-1 focused, which the X
            // press below cancels.
            Game.Press(30, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            Game.RunUntil(log, "selected: A-1", 200);
            Game.Press(60, KeyCode.X);

            // Replay: slot 3 is described, the others are empty.
            Game.Press(60, KeyCode.DownArrow, KeyCode.Z);
            // The described row begins with its slot number followed by the current system user
            // name.
            Assert.Contains(log, l => l.Contains("text Text: 03 " + System.Environment.UserName));
            // An empty slot prints dashes in every column; slot 25 shows the list reaches that
            // far.
            Assert.True(Game.Printed(log, "text Text: 25 -------- -------- ----- ------ ---------- --- -----"));
            Game.Press(0, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            // LeftControl is held as the skip key until the replay's end menu focuses Restart.
            Game.RunUntil(log, "selected: Button_Restart", 2000, KeyCode.LeftControl);
            var p = GlobalDataPackage.PresentStageData;
            Assert.True(p.OnReplay);
            // Fast playback still reaches exactly the recorded tick, score, lives and power.
            Assert.Equal(end, (p.TimeMain, p.MyPlane.Score, p.MyPlane.Life, p.MyPlane.Power));

            // Return: the list reopens on slot 3; Cancel goes back to the main menu.
            Game.Press(60, KeyCode.DownArrow, KeyCode.Z);
            // Each list entry is selected under its file path, written with a backslash.
            Game.RunUntil(log, "selected: Replay\\bXm_03.rpy", 200);
            Game.Press(60, KeyCode.X);
            // Cancel from the list hands focus back to the main menu's Replay button.
            Assert.Equal("selected: Replay", LastSelected(log));
        }

        [Fact]
        public void PlaybackRunsAQuarterSpeedWithSlowSixfoldWithSkipAndRetryRestartsIt()
        {
            // The script opens the title menu at frame 30 and moves down to the replay list by
            // frame 210.
            var log = Game.Host("Title", null, "30 Z\n200 DownArrow\n210 Z\n", 300);
            Directory.CreateDirectory("Replay");
            // The tutorial replay is copied into slot 1, overwriting any file left there, before Z
            // picks it.
            File.Copy("TutorialRep/A-2.rpy", "Replay/bXm_01.rpy", true);
            Game.Press(60, KeyCode.Z);
            var data = GlobalDataPackage.PresentStageData;
            Assert.True(data.OnReplay);
            int tick = data.TimeMain;
            Game.Run(40, KeyCode.LeftShift);
            // Forty frames with the slow key advance only 10 ticks, one tick every four frames.
            Assert.Equal(tick + 10, data.TimeMain);
            Game.Run(10, KeyCode.LeftControl);
            // Ten frames with the skip key add between 55 and 60 ticks, about six a frame.
            Assert.InRange(data.TimeMain, tick + 65, tick + 70);

            // Escape held for four frames at quarter speed, where a tick runs on one frame in four,
            // then Retry: the replay starts again from its first tick.
            Game.Run(2, KeyCode.LeftShift);
            Game.Run(4, KeyCode.LeftShift, KeyCode.Escape);
            // Thirty idle frames give the pause menu time to open.
            Game.Run(30);
            Assert.True(GlobalDataPackage.OnPause);
            // Retry sits one step below Continue.
            Game.Press(40, KeyCode.DownArrow, KeyCode.Z);
            Assert.True(GlobalDataPackage.PresentStageData.OnReplay);
            // A restarted replay is still in replay mode, and its clock is back near its start.
            Assert.InRange(GlobalDataPackage.PresentStageData.TimeMain, 1, 40);
        }

        [Fact]
        public void AReplayWhoseHeaderReadsAsNothingIsListedEmptyAndPickingItStartsNothing()
        {
            var log = Game.Start();
            Directory.CreateDirectory("Replay");
            // A file holding only a newline stands for a replay whose header reads as nothing.
            File.WriteAllText("Replay/bXm_01.rpy", "\n");
            // The earlier log is passed in so the scene's output is appended to the same list.
            Game.Host("Title", null, "30 Z\n200 DownArrow\n210 Z\n", 300, log);
            Assert.True(Game.Printed(log, "text Text: 01 -------- -------- ----- ------ ---------- --- -----"));
            Game.Press(30, KeyCode.Z);
            // Picking the empty slot leaves the static replay flag off, so no playback begins.
            Assert.False(ReplayModeData.OnReplay);
        }

        [Fact]
        public void AClearedDayOffersItsTutorialReplayWhichPlaysThatDay()
        {
            // The script holds Z and C from frame 1 to 3000 on A-1.
            var log = Game.Host("Section A", "A-1", "1-3000 Z C\n", 3);
            Game.RunUntil(log, "selected: Button_GoToNext", 5000, KeyCode.Z, KeyCode.C);
            // Three steps down from the clear menu's first button reach the tutorial replay.
            Game.Press(40, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            var data = GlobalDataPackage.PresentStageData;
            Assert.True(data.OnReplay);
            Assert.Equal("Tutorial", data.RepInfo.PlayerName);
            Game.RunUntil(log, "selected: Button_Restart", 5000);
            // The played-back score matches the score stored in entry 1 of the replay's plane
            // data.
            Assert.Equal(data.RepInfo.MyPlaneData[1].Score, data.MyPlane.Score);
        }

        [Fact]
        public void AReplayOfAGameOverEndsInTheGameOverMenuWithoutTryAgainOrSave()
        {
            // With an empty script the player never moves or shoots, so B-9 ends in game over.
            var log = Game.Host("Section B", "B-9", "", 3);
            Game.RunUntil(log, "selected: Button_Replay", 3000);
            // The game-over tick is kept so that playback can be checked to stop at the same tick.
            int overTick = GlobalDataPackage.PresentStageData.TimeMain;
            Game.Press(30, KeyCode.Z);
            // These two presses open the save list and then save into slot 1, as the header read
            // below shows.
            Game.Press(40, KeyCode.Z);
            var info = Replay.ReadTitle("Replay\\bXm_01.rpy");
            // The saved header records lives of -1, the game-over state.
            Assert.Equal(-1, info.MyPlaneData[1].Life);

            // Return (below Restart, where the save hands the focus back) to the main menu, which
            // opens stage select on B-9; leave it, open the replay list and play slot 1.
            Game.Press(0, KeyCode.DownArrow, KeyCode.Z);
            Game.RunUntil(log, "selected: B-9", 200);
            Game.Press(40, KeyCode.X);
            Game.Press(60, KeyCode.DownArrow, KeyCode.Z);
            // A press with no wait plays slot 1 at once.
            Game.Press(0, KeyCode.Z);
            Game.RunUntil(log, "selected: Button_Restart", 4000);
            Assert.Equal(overTick, GlobalDataPackage.PresentStageData.TimeMain);
            // Only lines after the last B-9 scene load are searched, so the original run's
            // game-over menu is not counted; playback must focus neither Try again nor Replay.
            Assert.DoesNotContain(log.Skip(log.FindLastIndex(l => l.Contains("scene \"Section B\" loaded"))), l => l.Contains("selected: Button_TryAgain") || l.Contains("selected: Button_Replay"));
        }
    }
}
