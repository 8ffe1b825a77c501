/*
 * Plays whole days through the Game host and checks their stories, boss sounds, menus and saved
 * records. The days are played with the autopilot keys, Z and C held. The record helper reads the
 * Normal-rank MistyZ history for a stage, and the tests reload PlayerData_Touhou from disk to
 * check what was saved. Pause, retry and return are checked from scripted key frames, and a final
 * test checks game over and Try again.
 */
using System.IO;
using System.Linq;
using Shooting;
using Shooting.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StageTests
    {
        /// <summary>
        /// Find returns null when the stage has no record, so reading ClearTimes from it would
        /// throw.
        /// </summary>
        static StageHistory Record(string stage) =>
            GlobalDataPackage.PData.St_History.Find(x => x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == "MistyZ" && x.StageName == stage);


        [Fact]
        public void A2WithShootAndTheAutopilotIsWonItsRecordSavedAndGoToNextStartsA3()
        {
            // The script holds Z and C until frame 6520, then presses Z on Go to next at 6560.
            var log = Game.Host("Section A", "A-2", "1-6520 Z C\n6560 Z\n", 6800);
            Assert.True(Game.Printed(log, "text Story(Clone): Chinchilla: Today every bullet shows its hit range."));
            Assert.True(Game.Printed(log, "text Story(Clone): Chinchilla: And now a laser. Stay out of its line."));
            Assert.True(Game.Printed(log, "sound: se_ch02"));
            Assert.True(Game.Printed(log, "text Story(Clone): Chinchilla: Well done. That is all for today."));
            Assert.True(Game.Printed(log, "selected: Button_GoToNext"));
            Assert.True(Game.Printed(log, "scene \"Section A\" requested"));
            Assert.True(Game.Printed(log, "text Story(Clone): Chinchilla: Random bullets. No two volleys are the same."));
            // Going to the next day reloads Section A with A-3's boss.
            Assert.IsType<BossChinchillaA3>(GlobalDataPackage.PresentStageData.Boss);

            // The record is read back from disk, which shows the win and the start were saved, not
            // only held in memory.
            var saved = PlayerData_Touhou.LoadORCreate();
            var a2 = saved.St_History.Find(x => x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == "MistyZ" && x.StageName == "A-2");
            Assert.Equal(1, a2.ClearTimes);
            Assert.Equal(1, a2.StartTimes);
        }

        [Fact]
        public void EveryOtherDayStartsItsBossAndIsWonWithItsAchievements()
        {
            var log = Game.Start();
            foreach (var day in new[] { "A-1", "A-3", "A-4", "A-5", "A-6", "A-7", "B-1", "B-2", "B-3", "B-4", "B-5", "B-6", "B-7", "B-8", "B-9" })
            {
                // The scene name is built from the day's first letter, and the shared log collects
                // every day's output.
                Game.Host("Section " + day[0], day, "1-9000 Z C\n", 7500, log);
                // Each day's own boss opens its own story.
                string story = day.Replace("-", "") + (day[0] == 'A' && day != "A-1" ? "_1" : "") + ".sry";
                Assert.True(Game.Printed(log, "text Story(Clone): " + File.ReadAllLines("Story/" + story)[0]), day);
                // B-9 is left out because its clear is saved after the staff roll, as the next
                // test checks.
                if (day != "B-9")
                    Assert.Equal(1, Record(day).ClearTimes);
            }
            foreach (var achievement in new[] { "BXM_A7", "BXM_B3", "BXM_B7", "BXM_B9" })
                Assert.True(Game.Printed(log, "achievement: " + achievement));
            // B-9 won for the first time ends with the staff roll.
            Assert.True(Game.Printed(log, "scene \"Staff\" requested"));
        }

        [Fact]
        public void TheStaffRollAfterB9SavesItsClearAndReturnsToTheMainMenu()
        {
            var log = Game.Host("Section B", "B-9", "", 1);
            // The staff roll is loaded directly, after only one frame of B-9.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Staff");
            Game.RunUntil(log, "scene \"MenuMainBXMTutorial\" loaded", 400);
            // PData is reloaded from disk so the record below reflects what the staff roll saved.
            GlobalDataPackage.PData = PlayerData_Touhou.LoadORCreate();
            Assert.Equal(1, Record("B-9").ClearTimes);
        }

        [Fact]
        public void EscapePausesContinueResumesRRetriesAndReturnAsksForTheMainMenu()
        {
            var log = Game.Host("Section A", "A-2",
                "1-300 Z C\n301 Escape\n340 Z\n430 Escape\n470 R\n600 Escape\n640 DownArrow\n645 DownArrow\n650 DownArrow\n660 Z\n", 700);
            // Each of the three pauses plays the pause sound once.
            Assert.Equal(3, log.Count(l => l.EndsWith("sound: se_pause")));
            // The first load and the retry by R make two loads.
            Assert.Equal(2, log.Count(l => l.EndsWith("scene \"Section A\" loaded")));
            Assert.True(Game.Printed(log, "selected: Button_Return"));
            Assert.True(Game.Printed(log, "scene \"MenuMainBXMTutorial\" requested"));
            // Paused from 301 until Continue ran 18 frames after 340; the retry restarted the clock.
            Assert.Contains(log, l => l.StartsWith("[487] scene \"Section A\" loaded"));

            // Entered again on the same stage data, the day's clock restarts and its boss comes at tick 10.
            Engine.LoadScene("Section A");
            Game.Run(10);
            Assert.Equal(10, GlobalDataPackage.PresentStageData.TimeMain);
            Assert.Equal(0, GlobalDataPackage.PresentStageData.Boss.Time);
        }

        [Fact]
        public void LosingTheLastLifeOpensGameOverAndTryAgainContinuesTheStage()
        {
            // Not in practice: a practice day's game over offers no Try again.
            var log = Game.Host("St0", null, "", 3000);
            Assert.True(Game.Printed(log, "selected: Button_TryAgain"));
            var data = GlobalDataPackage.PresentStageData;
            Assert.True(GlobalDataPackage.OnPause);
            Assert.Equal(-1, data.MyPlane.Life);
            // Z on the focused Try again button continues the stage.
            Game.Run(1, KeyCode.Z);
            Game.Run(20);
            Assert.Equal(1, data.ContinueTimes);
            // The continue counts once and restores the lives from -1 to 2.
            Assert.Equal(2, data.MyPlane.Life);
            Assert.False(GlobalDataPackage.OnPause);
        }
    }
}
