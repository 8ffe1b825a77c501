/*
 * Exercises the Steam leaderboards from seeded board entries: a stage clear uploading score and
 * time, the global, around-me and friends views of the ranking menu with paging and name cutting,
 * and the survival board of held-on frames. Each direct upload call is followed by a few Game.Run
 * frames before its result is read.
 */
using System;
using System.Linq;
using Shooting;
using Steamworks;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LeaderBoardTests
    {
        [Fact]
        public void AClearUploadsItsScoreAndDateOnceAndLogsTheResultDigitsRightWayRound()
        {
            // The script holds Z and C on frames 1 to 3000, but the host stops after 3 frames.
            // RunUntil then keeps holding them frame by frame until the clear-time upload is
            // logged.
            var log = Game.Host("Section A", "A-1", "1-3000 Z C\n", 3);
            Game.RunUntil(log, "error: upload clearTime success", 5000, KeyCode.Z, KeyCode.C);
            Assert.True(Game.Printed(log, "error: upload clearScore success"));
            Assert.Equal((int)GlobalDataPackage.PresentStageData.MyPlane.Score, SteamStandIn.MyScore("ClearScore"));
            // ClearTime holds the clear moment as whole minutes since the Unix epoch, so the
            // stored value must fall within the five minutes before now.
            int minutes = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMinutes;
            Assert.InRange(SteamStandIn.MyScore("ClearTime").Value, minutes - 5, minutes);

            // A better score is on the board: clearing again uploads nothing.
            SteamStandIn.SetScore("ClearScore", SteamStandIn.LocalUser.m_SteamID, "Player", 999999);
            SteamStandIn.SetScore("ClearTime", SteamStandIn.LocalUser.m_SteamID, "Player", 1);
            var board = SteamManager.Instance.SteamLeaderBoard;
            int code = 0;
            board.CheckAndUploadScore(5, 7, c => code = c);
            Game.Run(5);
            Assert.Equal(0, code);
            Assert.Equal(1, SteamStandIn.MyScore("ClearTime"));

            // The best cannot be read: nothing is uploaded over it.
            SteamStandIn.IOFailure = true;
            board.CheckAndUploadScore(5, 7);
            Game.Run(5);
            SteamStandIn.IOFailure = false;
            Assert.Equal(999999, SteamStandIn.MyScore("ClearScore"));

            // The ClearTime board gone: code 12, the score sent and the time not.
            SteamStandIn.RemoveBoard("ClearTime");
            // The log is cleared so the lines checked below come from this upload alone.
            log.Clear();
            // 1000000 beats the 999999 on the board, so the score is sent even though the
            // ClearTime board is gone.
            board.CheckAndUploadScore(1000000, 7, c => code = c);
            Game.Run(5);
            Assert.Equal(12, code);
            Assert.True(Game.Printed(log, "error: upload clearScore success"));
            Assert.True(Game.Printed(log, "error: upload clearTime fail"));
        }

        [Fact]
        public void TheRankingShowsPagesViewsAndNamesAndCancelAndLocalWork()
        {
            var log = Game.Start();
            // Pilots score 99000 down to 76000 in steps of 1000. Pilot 3 gets an eleven-character
            // name, and Pilot 5 is the only friend.
            for (int i = 1; i <= 24; i++)
            {
                string name = i == 3 ? "一二三四五六七八九十百" : "Pilot" + i;
                SteamStandIn.SetScore("ClearScore", (ulong)i, name, 100000 - i * 1000, friend: i == 5);
                SteamStandIn.SetScore("ClearTime", (ulong)i, name, 29000000);
            }
            // 85500 lies between Pilot14's 86000 and Pilot15's 85000, which puts the player 15th.
            SteamStandIn.SetScore("ClearScore", SteamStandIn.LocalUser.m_SteamID, "Player", 85500);
            SteamStandIn.SetScore("ClearTime", SteamStandIn.LocalUser.m_SteamID, "Player", 29000000);
            // Main menu, leaderboard, global.
            Game.Host("Title", null, "30 Z\n200 DownArrow\n202 DownArrow\n204 DownArrow\n206 DownArrow\n208 DownArrow\n210 Z\n260 DownArrow\n265 Z\n", 320, log);
            Assert.True(Game.Printed(log, "text Line1(Clone): 1                               2025/02/19          99000"));
            // The eleven-character name is shown as its first ten characters followed by "..".
            Assert.True(Game.Printed(log, "text Line2(Clone):                 一二三四五六七八九十.."));

            // Around me opens on the page of the player (15th), from 11; friends are the player and
            // Pilot5; back on global, Right turns to ranks 11 to 20.
            log.Clear();
            Game.Press(20, KeyCode.Z);
            // The player at 15th opens on the page starting at rank 11.
            Assert.Equal("11", log.First(l => l.Contains("text Line1")).Split(": ")[1].Split(' ')[0]);
            Assert.True(Game.Printed(log, "text Line2(Clone):                 Player"));
            log.Clear();
            Game.Press(20, KeyCode.Z);
            // The friends view lists Pilot5 at 5, then the player at 15, and a third row of ------
            // because there are only two friends.
            Assert.Equal(new[] { "5", "15", "------" }, log.Where(l => l.Contains("text Line1")).Take(3).Select(l => l.Split(": ")[1].Split(' ')[0]));
            Game.Press(20, KeyCode.Z);
            Game.Press(20, KeyCode.RightArrow);
            // Rank 20 is Pilot19's 81000, since the player took the 15th place.
            Assert.True(Game.Printed(log, "text Line1(Clone): 20                              2025/02/19          81000"));

            // Cancel returns to the score menu; Local opens the records.
            Game.Press(40, KeyCode.X);
            Game.Press(40, KeyCode.UpArrow, KeyCode.Z);
            Assert.True(Game.Printed(log, "text StartTimes: 0"));
        }

        [Fact]
        public void ABetterSurvivalTimeIsUploadedAndTheSurvivalRankingPagesWithTheOwnRow()
        {
            var log = Game.Start();
            // Only the managers are built, enough for SteamManager to exist without loading a
            // scene.
            Engine.Build(Host.Prefabs.Managers);
            for (int i = 1; i <= 24; i++)
                SteamStandIn.SetScore("SPHoldOnFrame", (ulong)i, "Pilot" + i, 60000 - i * 600);
            var sp = SteamManager.Instance.SteamLeaderBoard_SP;
            // The first upload of 3600 frames is stored. The later 1200 is lower and is not, so
            // the board keeps 3600.
            sp.CheckAndUploadFrameNums(3600, null);
            Game.Run(5);
            sp.CheckAndUploadFrameNums(1200, null);
            Game.Run(5);
            Assert.Equal(3600, SteamStandIn.MyScore("SPHoldOnFrame"));

            GameObject ranking = null;
            Engine.Build(() => ranking = Host.LeaderBoardPrefabs.SurvivalRanking());
            var parent = new GameObject("Parent", typeof(UnityEngine.UI.Button), typeof(Shooting.Menu.BaseMenu));
            var menu = UnityEngine.Object.Instantiate(ranking).GetComponent<Shooting.Menu.BaseMenu>();
            menu.ParentMenu = parent;
            menu.ParentButton = parent;
            Game.Run(10);
            // Times read minutes:seconds:frames at 60 frames a second: Pilot1's 59400 frames is 16
            // minutes 30 seconds. The player's 3600 is one minute, below Pilot24's 45600, hence
            // rank 25.
            Assert.True(Game.Printed(log, "text Row1Line1: 1                             16:30:00"));
            Assert.True(Game.Printed(log, "text MeLine1: 25                            01:00:00"));
            Assert.True(Game.Printed(log, "text MeLine2: Player"));
            for (int page = 2; page <= 3; page++)
            {
                Game.Press(10, KeyCode.RightArrow);
                // Each Right turns one page of ten, so page 2 starts at rank 11 and page 3 at 21.
                Assert.Contains(log, l => l.Contains("text Row1Line1: " + (page * 10 - 9) + " "));
            }
        }
    }
}
