/*
 * Plays Cat stages whole through Game.Host, mostly with Z and C held, and checks what the stage
 * reaches and on which tick: St0's path scripts, its mid boss, and the final boss through nine
 * cards to the stage clear menu; the MD5 check of the UserBarrage folders; the SP endurance record
 * with its saving and upload; the card practice stages; and the pause menu's buttons. Scripts
 * finds running script controllers by the path their script came from, and RunWhile runs frames
 * while a condition holds, failing the test if the limit comes first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shooting;
using Shooting.Menu;
using Shooting.Planes.BossStory;
using Shooting.Planes.CS;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CatTests
    {
        /// <summary>
        /// Matches by prefix of the script's name, so a folder path ending in a backslash picks
        /// that folder's files and a full file path picks one file.
        /// </summary>
        static IEnumerable<CSEmitterController> Scripts(string folder) =>
            ObjectManager.Instance.ObjectList.OfType<CSEmitterController>().Where(c => c.Data.Name.StartsWith(folder));

        // Runs frames, holding keys, until the condition holds, at most limit of them.
        static void RunWhile(Func<bool> running, int limit, params KeyCode[] held)
        {
            // running is checked before each frame, so a condition already false runs no frame;
            // the assert after the loop fails the test when limit frames pass with the condition
            // still true.
            for (int i = 0; i < limit && running(); i++)
                Engine.RunFrame(held);
            Assert.False(running());
        }

        /// <summary>
        /// Null until a MenuPause in GameSet mode exists, which these tests read as the stage clear
        /// menu.
        /// </summary>
        static MenuPause StageClearMenu() => UnityEngine.Object.FindObjectsOfType<MenuPause>().FirstOrDefault(m => m.Mode == MenuPause.MenuMode.GameSet);

        [Fact]
        public void St0ChecksItsScriptsRunsPathAThenTheMidBossPathBAndTheFinalBossThroughNineCardsToItsClosingStory()
        {
            var log = Game.Host("St0", null, "", 150);
            var data = GlobalDataPackage.PresentStageData;
            // Lives enough that the autopilot sees the whole stage.
            data.MyPlane.Life = 99;
            // Beril keeps the power the stage gives her at its start.
            Assert.Equal(100, data.MyPlane.Power);
            Assert.True(GlobalDataPackage.BarrageFileChecked);
            Assert.Equal(23, data.CS_Cathe.Count);
            Assert.Equal(2, Scripts("UserBarrage\\St0\\A\\").Count());
            Assert.Empty(ObjectManager.Instance.ObjectList.OfType<EnemyPlane>());
            Game.Run(2);
            Assert.Single(ObjectManager.Instance.ObjectList.OfType<EnemyPlane>());

            RunWhile(() => data.Boss == null, 6000, KeyCode.Z, KeyCode.C);
            // The mid boss arrives at TimeMain 5300 exactly, and no path B script has begun before
            // it.
            Assert.Equal(5300, data.TimeMain);
            Assert.IsType<BossNeko01>(data.Boss);
            Assert.Empty(Scripts("UserBarrage\\St0\\B\\"));
            RunWhile(() => data.Boss != null, 4000, KeyCode.Z, KeyCode.C);
            // Two frames after the mid boss leaves, both of path B's scripts are running.
            Game.Run(2, KeyCode.Z, KeyCode.C);
            Assert.Equal(2, Scripts("UserBarrage\\St0\\B\\").Count());

            Game.RunUntil(log, "sound: se_cat00", 7000, KeyCode.Z, KeyCode.C);
            Assert.Equal(11960, data.TimeMain);
            Game.RunUntil(log, "text Story(Clone): Neko: You came back. The gathering is not over yet.", 200, KeyCode.Z, KeyCode.C);
            Assert.Equal(12110, data.TimeMain);
            var boss = Assert.IsType<BossNeko02>(data.Boss);
            Assert.Equal(9, boss.Life);

            var cards = new SortedSet<string>();
            // Each frame records which spell card classes exist, until Neko's closing line is
            // printed.
            RunWhile(() =>
            {
                foreach (var card in ObjectManager.Instance.ObjectList.OfType<SpellCardNeko>())
                    cards.Add(card.GetType().Name);
                return !Game.Printed(log, "text Story(Clone): Neko: Nya... enough, enough.");
            }, 60000, KeyCode.Z, KeyCode.C);
            // Range(2, 9) yields 2 to 10, so the names expected are SpellCardNeko_02 to
            // SpellCardNeko_10; the "00" format keeps them in the order the SortedSet holds them.
            Assert.Equal(Enumerable.Range(2, 9).Select(n => "SpellCardNeko_" + n.ToString("00")), cards);
            Assert.Equal(-1, boss.Life);
            RunWhile(() => StageClearMenu() == null, 200, KeyCode.Z);
            Assert.Equal(1, data.ST_History.ClearTimes);
        }

        [Fact]
        public void AChangedOrAnExtraScriptFailsTheMD5Check()
        {
            Game.Start();
            var script = Path.Combine("UserBarrage", "St0", "MidBoss", "01.brg");
            var extra = Path.Combine("UserBarrage", "St0", "A", "03.brg");
            var text = File.ReadAllText(script);
            try
            {
                File.AppendAllText(script, "Bullet from=1 ways=99 range=360 speed=9\n");
                Game.Host("St0", null, "", 1);
                Assert.False(GlobalDataPackage.BarrageFileChecked);
                File.WriteAllText(script, text);
                Game.Host("St0", null, "", 1);
                Assert.True(GlobalDataPackage.BarrageFileChecked);

                // Every listed file still matches, but the folder holds one more than the list.
                File.WriteAllText(extra, "Bullet from=1\n");
                // Hosting SP, not St0, still fails the check, so the extra file under St0\A is
                // caught from the SP stage too.
                Game.Host("SP", null, "", 1);
                Assert.False(GlobalDataPackage.BarrageFileChecked);
            }
            finally
            {
                // The shipped script is put back and the extra file removed whatever failed above,
                // so later hosts see the folder as listed.
                File.WriteAllText(script, text);
                File.Delete(extra);
            }

            // A listed file that is missing fails it too.
            var check = new CheckBarrageFile();
            check.LoadTextMD5(File.ReadAllText("St0.md5"));
            File.Move(script, script + ".away");
            try
            {
                Assert.False(check.CheckFolderMD5("UserBarrage\\St0\\"));
            }
            finally
            {
                File.Move(script + ".away", script);
            }
            Assert.True(check.CheckFolderMD5("UserBarrage\\St0\\"));
        }

        [Fact]
        public void TheEnduranceRecordIsTheTicksSurvivedLess240AndIsKeptAndUploadedOnlyWhenBetter()
        {
            SteamStandIn.RemoveBoard("SPHoldOnFrame");
            var log = Game.Host("SP", null, "", 1);
            var data = GlobalDataPackage.PresentStageData;
            Assert.Equal(0, data.MyPlane.Life);
            Game.Run(20);
            Assert.IsType<BossNeko_Endurance>(data.Boss);
            Game.RunUntil(log, "sound: se_pldead00", 3000);
            // The record is the death tick less 240: a death at TimeMain 1000 would give 760.
            int record = data.TimeMain - 240;
            Assert.Equal(record, GlobalDataPackage.PData.AITime);
            Assert.True(Game.Printed(log, "sound: se_cardget"));
            Assert.True(UnityEngine.Object.FindObjectsOfType<StageEndurance>()[0].HightestRecord.activeSelf);
            Game.Run(60);
            // Sixty ticks later the record is on the SPHoldOnFrame board and exactly one upload
            // success line is logged.
            Assert.Equal(record, SteamStandIn.MyScore("SPHoldOnFrame"));
            Assert.Single(log, l => l.EndsWith("upload SPHoldOnFrame success"));

            // Restart keeps the record in the saved data; a run that does not beat it changes nothing.
            Game.Press(0, KeyCode.R);
            Game.RunUntil(log, "scene \"SP\" loaded", 60);
            Assert.Contains("\"AITime\":" + record, File.ReadAllText(Shooting.Data.PlayerData_Touhou.FileName));
            // A record of 1000000 ticks cannot be beaten within the 3000-tick limit, so the second
            // run must leave it alone.
            GlobalDataPackage.PData.AITime = 1000000;
            int from = log.Count;
            Game.RunUntil(log, "sound: se_pldead00", 3000);
            Game.Run(60);
            // Only the log lines after from belong to the second run.
            Assert.DoesNotContain(log.Skip(from), l => l.EndsWith("sound: se_cardget") || l.EndsWith("upload SPHoldOnFrame success"));
            Assert.Equal(1000000, GlobalDataPackage.PData.AITime);
            Assert.False(UnityEngine.Object.FindObjectsOfType<StageEndurance>()[0].HightestRecord.activeSelf);

            // Entered again on the same stage data: its scripts load again and the clock restarts.
            Engine.LoadScene("SP");
            Game.Run(20);
            Assert.Equal(20, GlobalDataPackage.PresentStageData.TimeMain);
            Assert.Equal(0, GlobalDataPackage.PresentStageData.Boss.Time);
        }

        [Fact]
        public void TheCardPracticeIsSC02ByDefaultAndABrokenOrOutlastedCardEndsInTheStageClearMenu()
        {
            var log = Game.Host("SCPractice", null, "", 2);
            var data = GlobalDataPackage.PresentStageData;
            // Hosted with null for the card, the practice runs SC02.
            Assert.Equal("SC02", data.CurrentStageName);
            data.MyPlane.Life = 99;
            Game.Run(20, KeyCode.Z);
            var boss = data.Boss;
            Assert.IsType<BossNeko_SCPractice>(boss);
            RunWhile(() => StageClearMenu() == null, 3000, KeyCode.Z);
            // Broken, well before its 2790 ticks were out.
            Assert.Equal(-1, boss.Life);
            // The card ended long before tick 1000.
            Assert.True(data.TimeMain < 1000);

            Game.Host("SCPractice", "SC10", "", 2);
            data = GlobalDataPackage.PresentStageData;
            data.MyPlane.Life = 99;
            // No keys are held, so nothing shoots the card and it can only end by running out its
            // time.
            RunWhile(() => StageClearMenu() == null, 9000);
            // Unhurt, the card ends when its time is out: 8050 ticks of the boss's clock from tick 20.
            Assert.InRange(data.TimeMain, 20 + 8050, 20 + 8050 + 300);
        }

        [Fact]
        public void TheCardPracticePausesWithoutContinueWhileSt0OffersIt()
        {
            var log = Game.Host("SCPractice", null, "100 Escape\n", 130);
            Assert.True(Game.Printed(log, "selected: Button_Replay"));
            Assert.False(Game.Printed(log, "selected: Button_Continue"));
            // Both hosts get the same Escape line; only St0's pause menu prints Button_Continue as
            // selected.
            Assert.True(Game.Printed(Game.Host("St0", null, "100 Escape\n", 130), "selected: Button_Continue"));
        }

        [Fact]
        public void APracticeCardRunsItsOwnScriptWithItsSpellTimeAndHP()
        {
            Game.Host("SCPractice", "SC09", "", 141);
            var boss = GlobalDataPackage.PresentStageData.Boss;
            Assert.Equal("SC09", GlobalDataPackage.PresentStageData.CurrentStageName);
            Assert.Equal(3690, boss.SpellTime);
            Assert.Equal(10000, boss.MaxHP);
            Assert.Equal(boss.MaxHP, boss.SpellcardHP);
            Assert.True(boss.OnSpell);
            // Exactly one spell card exists, of class SpellCardNeko_09, and one script runs from
            // SP\9F.brg, tying SC09 to that card and script.
            Assert.Equal("SpellCardNeko_09", Assert.Single(ObjectManager.Instance.ObjectList.OfType<SpellCardNeko>()).GetType().Name);
            Assert.Single(Scripts("UserBarrage\\St0\\SP\\9F.brg"));
        }
    }
}
