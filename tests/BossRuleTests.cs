/*
 * Checks three rules beside the shooting: how a boss's HP, spell card threshold, lives and timers
 * move it through its phases; which B days the saved player data opens from the clears and miss
 * counts of earlier days; and that a replay stores its header and each tick's keys in a file that
 * ReadTitle reads back.
 */
using System.IO;
using System.Linq;
using Shooting;
using Shooting.Data;
using Shooting.Planes.MyPlane;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BossRuleTests
    {
        [Fact]
        public void APhaseTurnsToItsSpellBelowSpellcardHPAndEndsAtZeroHPOrOnTimeout()
        {
            var log = new System.Collections.Generic.List<string>();
            Field.Start(MyPlaneFullName.MistyZ);
            // Printed lines are kept in log so the test can find the se_tan00 sound line once the
            // spell begins.
            Engine.Print = log.Add;
            GameObject chinchilla = null;
            Engine.Build(() => chinchilla = Host.Prefabs.Chinchilla());
            // The prefab is built inside Engine.Build and cloned, and BossChinchilla is added to
            // the clone.
            var boss = Object.Instantiate(chinchilla).AddComponent<BossChinchilla>();
            boss.MyStart();
            boss.Life = 2;
            boss.MaxHP = boss.HealthPoint = 100;
            boss.SpellcardHP = 50;
            boss.SpellTime = 100;
            boss.LifeTime = 100000;
            // No tick has run yet: MyStart alone made this boss the stage's Boss.
            Assert.Same(boss, GlobalDataPackage.PresentStageData.Boss);

            // Damage through Armon: half of 120 leaves HP 40, below 50, so the spell starts with 50.
            boss.Armon = 0.5f;
            boss.TakeDamage(120);
            Assert.Equal(40, boss.HealthPoint);
            Field.Tick(1);
            Assert.True(boss.OnSpell);
            Assert.Equal(50, boss.HealthPoint);
            Assert.Contains("sound: se_tan00", log);

            // HP gone: the next phase, full HP, out of the spell.
            boss.TakeDamage(200);
            Field.Tick(1);
            Assert.Equal(1, boss.Life);
            Assert.False(boss.OnSpell);
            Assert.Equal(100, boss.HealthPoint);

            // The last phase times out, non-spell part then spell: the boss is defeated.
            Field.Tick(205);
            Assert.True(boss.Life <= 0);
            Assert.False(boss.Enabled);
        }

        [Fact]
        public void BDaysOpenByTheDayBeforeClearedWithFewEnoughMisses()
        {
            Game.Start();
            var data = PlayerData_Touhou.LoadORCreate();
            StageHistory Day(string name) => data.St_History.Find(x => x.Rank == DifficultLevel.Normal && x.MyPlaneFullName == "MistyZ" && x.StageName == name);
            bool Open(string name) => data.CheckStageEnable(name, "MistyZ", DifficultLevel.Normal);

            // A-5 is open before any change; B-1 opens once A-7 has a clear, even with 5 misses,
            // and only on Normal.
            Assert.True(Open("A-5"));
            Assert.False(Open("B-1"));
            Day("A-7").ClearTimes = 1;
            Day("A-7").MinMiss = 5;
            Assert.True(Open("B-1"));
            Assert.False(data.CheckStageEnable("B-1", "MistyZ", DifficultLevel.Hard));

            Day("B-1").ClearTimes = 1;
            Day("B-1").MinMiss = 2;
            // B-2 asks more: B-1 cleared with 2 misses keeps it shut, with 1 miss it opens.
            Assert.False(Open("B-2"));
            Day("B-1").MinMiss = 1;
            Assert.True(Open("B-2"));

            Day("B-7").ClearTimes = 1;
            Day("B-7").MinMiss = 1;
            // B-8 is stricter still: B-7 must be cleared with no miss.
            Assert.False(Open("B-8"));
            Day("B-7").MinMiss = 0;
            Assert.True(Open("B-8"));
        }

        [Fact]
        public void AReplayKeepsItsHeaderAndEachTicksKeys()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            var data = GlobalDataPackage.PresentStageData;
            GlobalDataPackage.Rep = new Replay();
            GlobalDataPackage.Rep.CreatRpy();
            data.SetReplayInfo("A-4");
            Field.Tick(2, KeyCode.LeftArrow, KeyCode.Z);
            Field.Tick(1, KeyCode.Escape);
            // Three ticks were recorded, two with Left and Z and one with Escape, and the data
            // position then stands at 6.
            Assert.Equal(6, GlobalDataPackage.Rep.DataPosition);

            data.RepInfo.LastStage = "A-5";
            GlobalDataPackage.Rep.SaveRpy("Replay\\test.rpy", data.RepInfo);
            var info = Replay.ReadTitle("Replay\\test.rpy");
            Assert.Equal("A-4", info.StartStage);
            Assert.Equal("A-5", info.LastStage);
            Assert.Equal(data.Seed, info.Seed);
            Assert.Equal(176, info.MyPlaneData[0].PosY);
            // A file that does not exist reads as null rather than throwing.
            Assert.Null(Replay.ReadTitle("Replay\\none.rpy"));
        }
    }
}
