/*
 * Runs the stage reached from the older MenuMain menu, its story scenes and the Frenio boss
 * through the Game host. The first test fixes the seed once the STG scene has loaded, then checks
 * exact ticks for each event and the clear bonus. Other tests check pause and retry, story text
 * advanced by Z or skipped with LeftControl, and how Frenio's phase timer follows the music.
 */
using System.Linq;
using Shooting;
using Shooting.Planes.BossStory;
using Shooting.Planes.CS;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StgTests
    {
        [Fact]
        public void FromTheOlderMenuTheStageRunsItsEnemiesWarningAndFrenioWhoFallsToTheAutopilot()
        {
            // On a fixed seed, as the autopilot does not survive every one.
            var log = Game.Host("MenuMain", null, "200 Z\n", 200);
            Game.RunUntil(log, "scene \"STG\" loaded", 100);
            var data = GlobalDataPackage.PresentStageData;
            // The seed is set after STG has loaded and before play advances, so every tick below
            // is the same on each run.
            data.Seed = 2;
            Game.Run(80);
            // The stage music starts on frame 220, as the log prefix shows.
            Assert.Contains(log, l => l.StartsWith("[220] music: Stage05"));
            Game.RunUntil(log, "sound: se_nep00", 600, KeyCode.Z, KeyCode.C);
            // The sound at this point comes with an emitter present among the live objects.
            Assert.Contains(ObjectManager.Instance.ObjectList, o => o is CSEmitterController);

            Game.RunUntil(log, "sound: se_cat00", 6000, KeyCode.Z, KeyCode.C);
            Assert.Equal(5043, data.TimeMain);
            Game.RunUntil(log, "text Story(Clone): Frenio: So you came this far.", 200, KeyCode.Z, KeyCode.C);
            Assert.Equal(5193, data.TimeMain);
            Assert.IsType<BossFrenio01>(data.Boss);

            // The first spell card declares with Frenio's picture; the fight ends in slow motion
            // with the clear bonus, then the main menu.
            Game.RunUntil(log, "text BonusText: Clear Bonus " + (5000000 * 3 + data.MyPlane.Life * 20000000L + data.MyPlane.Spell * 5000000L + data.MyPlane.BluePoint * 1000L), 13000, KeyCode.Z, KeyCode.C);
            // Slow motion is on while the bonus shows.
            Assert.True(data.SlowMode > 0);
            Assert.True(data.MyPlane.Score >= 70000000);
            Game.RunUntil(log, "scene \"MenuMainBXMTutorial\" loaded", 400);
        }

        [Fact]
        public void PauseContinueAndRetryWorkInTheStage()
        {
            // The stage starts at 200 and Z and C are held to 400; Escape at 401, Continue at 440,
            // Escape again at 500, and two steps down reach Retry at 550.
            var log = Game.Host("MenuMain", null, "200 Z\n220-400 Z C\n401 Escape\n440 Z\n500 Escape\n540 DownArrow\n545 DownArrow\n550 Z\n", 620);
            Assert.Equal(2, log.Count(l => l.EndsWith("sound: se_pause")));
            Assert.True(Game.Printed(log, "selected: Button_Continue"));
            Assert.Equal(2, log.Count(l => l.EndsWith("scene \"STG\" loaded")));
            // After the retry, the clock has restarted and run at most 60 ticks.
            Assert.InRange(GlobalDataPackage.PresentStageData.TimeMain, 1, 60);
        }

        [Fact]
        public void TheStoryScenesTellTheirStoriesAndGoOnWhereTheirActionsSay()
        {
            // Each Z advances one story line, and the scene goes on to StoryStage02 and then STG.
            var log = Game.Host("StoryStage01", null, "30 Z\n60 Z\n150 Z\n180 Z\n", 190);
            Assert.Equal(new[] { "Beril: Another quiet morning at the shrine.", "Beril: ...Too quiet.", "Beril: The music has stopped. Something is wrong.", "Beril: Let us go and see." },
                log.Where(l => l.Contains("text Story")).Select(l => l.Split("): ")[1]));
            Assert.True(Game.Printed(log, "scene \"StoryStage02\" loaded"));
            Assert.True(Game.Printed(log, "scene \"STG\" loaded"));
            Assert.IsType<Shooting.Planes.MyPlane.MyPlane_Beril>(GlobalDataPackage.PresentStageData.MyPlane);

            // Skip runs through both stories of StoryStage03, then the Touhou scene tells its own.
            log = Game.Host("StoryStage03", null, "1-80 LeftControl\n300 Z\n", 400);
            Assert.Equal(new[] { "Frenio: You are stronger than I thought.", "Beril: You were holding back.", "Beril: The trail leads further on.", "Beril: To the cats.", "Neko: Nya. Who comes to our gathering?" },
                log.Where(l => l.Contains("text Story")).Select(l => l.Split("): ")[1]));
            Assert.True(Game.Printed(log, "scene \"StoryStageTouhouCG\" loaded"));
        }

        [Fact]
        public void FrenioFitsItsSecondPhaseToTheMusic()
        {
            Field.Start(MyPlaneFullName.Beril);
            BaseBoss frenio = null;
            // The prefab is built inside Engine.Build, and the test plays a copy of it.
            Engine.Build(() => frenio = Host.Prefabs.Frenio());
            var boss = Object.Instantiate(frenio);
            boss.MyStart();
            // Phase 4 starting at TimeTotal 500 ends its non-spell part at 3200 - 500 - 170.
            boss.Life = 4;
            boss.Time = 0;
            boss.TimeTotal = 499;
            Field.Tick(1);
            Assert.Equal(2530, boss.SpellTime);
        }
    }
}
