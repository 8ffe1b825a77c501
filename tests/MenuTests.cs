/*
 * Drives the host through the menus with key scripts and checks what it prints: title to main menu
 * and exit, stage select with locked and open stages, the record pages, the music room, key and
 * pad configuration with saving, and the older main menu that starts STG. Scene loads, selections,
 * sounds and text changes all arrive as log lines, which the assertions match by their endings.
 */
using System.IO;
using System.Linq;
using Shooting;
using Shooting.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void TheTitleLeadsToTheMainMenuWhichLoadsTheRecordsAndCancelExits()
        {
            // Z at 30 leaves the title onto StageSelect. X at 200 moves the cursor to Exit, and Z
            // at 210 chooses it, which requests a quit.
            var log = Game.Host("Title", null, "30 Z\n200 X\n210 Z\n", 300);
            Assert.True(Game.Printed(log, "scene \"BerilMenuMain\" loaded"));
            Assert.True(Game.Printed(log, "achievement: BXM_EnterTheGame"));
            Assert.True(Game.Printed(log, "selected: StageSelect"));
            // Entering the main menu writes the player records file, which Game.Start deletes
            // beforehand.
            Assert.True(File.Exists(PlayerData_Touhou.FileName));
            Assert.True(Game.Printed(log, "selected: Exit"));
            Assert.True(Game.Printed(log, "quit"));
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void StageSelectShowsEachDayRefusesLockedOnesStartsAnOpenOneAndReopensOnIt()
        {
            // Right at 240 shows B-1, which is locked, so Z at 250 plays se_invalid. Left and Down
            // then reach A-2, which Z at 280 starts.
            var log = Game.Host("Title", null, "30 Z\n200 Z\n240 RightArrow\n250 Z\n260 LeftArrow\n270 DownArrow\n280 Z\n", 400);
            Assert.True(Game.Printed(log, "text StageName: B-1"));
            Assert.True(Game.Printed(log, "开启条件：通过A-7"));
            Assert.True(Game.Printed(log, "sound: se_invalid"));
            Assert.True(Game.Printed(log, "text StageName: A-2"));
            Assert.True(Game.Printed(log, "scene \"Section A\" loaded"));
            Assert.Equal("A-2", GlobalDataPackage.PresentStageData.CurrentStageName);

            // Win the day, then Return from the stage-clear menu: the stage select opens on A-2.
            Game.RunUntil(log, "selected: Button_GoToNext", 9000, KeyCode.Z, KeyCode.C);
            // The stage-clear menu opens on Button_GoToNext, four rows above Return.
            Game.Press(40, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.Z);
            Assert.True(Game.Printed(log, "scene \"MenuMainBXMTutorial\" loaded"));
            Assert.Equal("A-2", log.Last(l => l.Contains("text StageName:")).Split(' ').Last());
            // One clear is recorded for A-2 under MistyZ at Normal, the plane and rank this route
            // plays with.
            Assert.Equal(1, GlobalDataPackage.PData.St_History.Find(x => x.StageName == "A-2" && x.MyPlaneFullName == "MistyZ" && x.Rank == DifficultLevel.Normal).ClearTimes);
        }

        [Fact]
        public void PlayerDataShowsTheRecordsAndFlipsBetweenThePages()
        {
            var log = Game.Host("Title", null, "30 Z\n200 DownArrow\n205 DownArrow\n210 Z\n260 Z\n280 X\n", 320);
            // With a fresh records file, every stage row shows no clears and no best. Z at 260
            // flips to the page ending in B-9, and X at 280 returns to the menu.
            Assert.True(Game.Printed(log, "text Row7: 7   A-7   0/0                0    -"));
            Assert.True(Game.Printed(log, "text StartTimes: 0"));
            Assert.True(Game.Printed(log, "text PlayTime: 00:00:00"));
            Assert.True(Game.Printed(log, "text Row9: 9   B-9   0/0                0    -"));
            // Log lines start with a bracketed frame number, so splitting at "] " leaves the
            // message.
            Assert.Equal("selected: PlayerData", log.Last(l => l.Contains("selected:")).Split("] ")[1]);
        }

        [Fact]
        public void TheMusicRoomPlaysTheChosenTrackAndShowsItsTextInTheChosenLanguage()
        {
            var log = Game.Start();
            // The language is set before the host runs, so the room's text comes out in English.
            GlobalDataPackage.SettingData.Lang = Language.EN;
            Game.Host("Title", null, "30 Z\n200 DownArrow\n205 DownArrow\n210 DownArrow\n215 Z\n260 DownArrow\n265 DownArrow\n270 DownArrow\n275 Z\n300 X\n", 340, log);
            Assert.True(Game.Printed(log, "music: 卡农"));
            Assert.Contains(log, l => l.Contains("text Text: Background music for Basic Danmaku Tutorial Stage B-9."));
            Assert.Equal("selected: MusicRoom", log.Last(l => l.Contains("selected:")).Split("] ")[1]);
        }

        [Fact]
        public void KeyAndPadConfigStoreWhatIsPressedOnTheSelectedRowAndQuitSavesSettings()
        {
            var log = Game.Start();
            var settings = GlobalDataPackage.SettingData;
            // Option, key config; the rows start on Down: Shoot is three below.
            Game.Host("Title", null, "30 Z\n200 DownArrow\n202 DownArrow\n204 DownArrow\n206 DownArrow\n210 Z\n240 Z\n", 300, log);
            // Three Downs from the Down row reach Shoot. A is stored there, and the
            // JoystickButton4 pressed next leaves it as A.
            Game.Press(5, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.A, KeyCode.JoystickButton4);
            Assert.Equal(KeyCode.A, settings.KeyMap.Shoot);
            Assert.True(Game.Printed(log, "text Key: A"));
            // Down to Set default, then Quit.
            Game.Press(5, Enumerable.Repeat(KeyCode.DownArrow, 6).Concat(new[] { KeyCode.Z, KeyCode.DownArrow, KeyCode.Z }).ToArray());
            Game.Run(40);
            // Set default puts Shoot back to Z and Up to UpArrow. Quit writes the settings file,
            // which LoadORCreate reads back with Z.
            Assert.Equal(KeyCode.Z, settings.KeyMap.Shoot);
            Assert.Equal(KeyCode.UpArrow, settings.KeyMap.Up);
            Assert.Equal(KeyCode.Z, Settings.LoadORCreate().KeyMap.Shoot);
            Assert.True(Game.Printed(log, "selected: KeyBoardConfig"));

            // Pad config, which opens on Shoot: the type row above takes right, the Shoot row a
            // button, swapping with the action that held it.
            Game.Press(40, KeyCode.DownArrow, KeyCode.Z);
            // Up reaches the type row, and Right makes it Xbox. Back on Shoot, button 0 is taken,
            // and Bomb receives the 3 that Shoot held.
            Game.Press(5, KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.JoystickButton0);
            Assert.Equal(JoyStickType.Xbox, settings.JosStickMap.Type);
            Assert.Equal(KeyCode.JoystickButton0, settings.JosStickMap.Shoot);
            Assert.Equal(KeyCode.JoystickButton3, settings.JosStickMap.Bomb);
            // Special, two rows down, takes 5; Shoot then takes 5 too, and Special Shoot's 0.
            Game.Press(5, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.JoystickButton5, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.JoystickButton5);
            Assert.Equal(KeyCode.JoystickButton5, settings.JosStickMap.Shoot);
            Assert.Equal(KeyCode.JoystickButton0, settings.JosStickMap.Special);
            Game.Press(40, KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.Z);
            // The pad type survives a fresh load from disk, so leaving the pad config has saved
            // it.
            Assert.Equal(JoyStickType.Xbox, Settings.LoadORCreate().JosStickMap.Type);

            // Program config: Quit saves and returns to the options.
            Game.Press(40, KeyCode.DownArrow, KeyCode.Z);
            Game.Press(40, KeyCode.Z);
            // After Quit, the options menu shows ProgramConfig as the last selection.
            Assert.Equal("selected: ProgramConfig", log.Last(l => l.Contains("selected:")).Split("] ")[1]);
        }

        [Fact]
        public void TheOlderMainMenuStartsSTGWithAFreshReplayAndTheAyaPlane()
        {
            // This menu needs no title screen. Z at 200 requests STG with a Beril plane at Ultra
            // rank and makes a new replay.
            var log = Game.Host("MenuMain", null, "200 Z\n", 260);
            Assert.True(Game.Printed(log, "scene \"STG\" requested"));
            var data = GlobalDataPackage.PresentStageData;
            Assert.Equal(DifficultLevel.Ultra, data.RepInfo.Rank);
            Assert.IsType<Shooting.Planes.MyPlane.MyPlane_Beril>(data.MyPlane);
            Assert.Equal("STG", data.RepInfo.StartStage);
            Assert.NotNull(GlobalDataPackage.Rep);
        }
    }
}
