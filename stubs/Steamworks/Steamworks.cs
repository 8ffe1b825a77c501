// Stand-in for Steamworks (the Steam client API): not its code; written from the calls in src/.
// There is no Steam here: the one local user is signed in, achievements are kept in memory, and the
// leaderboards are an in-memory server. Calls answer through CallResult on the next
// SteamAPI.RunCallbacks(). Other players exist only as SteamStandIn.SetScore puts them on a board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
    public struct SteamAPICall_t { public ulong m_SteamAPICall; }
    public struct SteamLeaderboard_t { public ulong m_SteamLeaderboard; }
    public struct SteamLeaderboardEntries_t { public ulong m_SteamLeaderboardEntries; }

    public struct CSteamID : IEquatable<CSteamID>
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public bool Equals(CSteamID other) => m_SteamID == other.m_SteamID;
        public override bool Equals(object obj) => obj is CSteamID other && Equals(other);
        public override int GetHashCode() => m_SteamID.GetHashCode();
        public static bool operator ==(CSteamID a, CSteamID b) => a.m_SteamID == b.m_SteamID;
        public static bool operator !=(CSteamID a, CSteamID b) => a.m_SteamID != b.m_SteamID;
    }

    public enum ELeaderboardDataRequest
    {
        k_ELeaderboardDataRequestGlobal, k_ELeaderboardDataRequestGlobalAroundUser, k_ELeaderboardDataRequestFriends
    }

    /// <summary>
    /// Only ForceUpdate exists in this stub; Steamworks also has KeepBest and None.
    /// </summary>
    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodForceUpdate
    }

    public struct LeaderboardFindResult_t { public SteamLeaderboard_t m_hSteamLeaderboard; public byte m_bLeaderboardFound; }

    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }

    public struct LeaderboardScoreUploaded_t { public byte m_bSuccess; }

    /// <summary>
    /// Lacks the detail count and UGC handle that the real Steamworks entry carries.
    /// </summary>
    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
    }

    interface ICallResult { void Deliver(); }

    public sealed class CallResult<T> : ICallResult
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        APIDispatchDelegate func;
        ulong call;

        public static CallResult<T> Create(APIDispatchDelegate func) => new CallResult<T> { func = func };

        /// <summary>Waits for the call's result; a call set before and not yet answered is dropped.</summary>
        public void Set(SteamAPICall_t hAPICall)
        {
            call = hAPICall.m_SteamAPICall;
            if (!SteamAPI.Waiting.Contains(this)) SteamAPI.Waiting.Add(this);
        }

        void ICallResult.Deliver()
        {
            if (!SteamAPI.Results.TryGetValue(call, out var result)) return;
            SteamAPI.Results.Remove(call);
            SteamAPI.Waiting.Remove(this);
            func(SteamStandIn.IOFailure ? default(T) : (T)result, SteamStandIn.IOFailure);
        }
    }

    public static class SteamAPI
    {
        internal static readonly Dictionary<ulong, object> Results = new Dictionary<ulong, object>();
        internal static readonly List<ICallResult> Waiting = new List<ICallResult>();
        static ulong lastCall;

        /// <summary>
        /// Always true in this stub; the real SteamAPI.Init returns false when the Steam client is
        /// not running or the game cannot connect to it.
        /// </summary>
        public static bool Init() => true;

        /// <summary>Answers the calls made since the last time.</summary>
        public static void RunCallbacks()
        {
            // Only answers CallResult calls; Steamworks also dispatches the callbacks registered
            // for events.
            foreach (var waiting in Waiting.ToArray()) waiting.Deliver();
        }

        internal static SteamAPICall_t Answer(object result)
        {
            Results[++lastCall] = result;
            return new SteamAPICall_t { m_SteamAPICall = lastCall };
        }
    }

    public static class SteamUser
    {
        /// <summary>
        /// Always the same fixed ID in this stub, not the signed-in account's.
        /// </summary>
        public static CSteamID GetSteamID() => SteamStandIn.LocalUser;
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() => SteamStandIn.Names[SteamStandIn.LocalUser.m_SteamID];
        public static string GetFriendPersonaName(CSteamID steamIDFriend) =>
            SteamStandIn.Names.TryGetValue(steamIDFriend.m_SteamID, out var name) ? name : "[unknown]";
    }

    public static class SteamUserStats
    {
        internal static readonly HashSet<string> Achieved = new HashSet<string>();

        public static bool SetAchievement(string name)
        {
            // Any name succeeds here and is kept only in memory, unlike Steamworks, where the call
            // returns false for a name not defined as an achievement of the game.
            if (Achieved.Add(name)) Engine.Print("achievement: " + name);
            return true;
        }

        /// <summary>
        /// Sends nothing and always returns true; the real call uploads the stats and answers
        /// through a UserStatsStored_t callback.
        /// </summary>
        public static bool StoreStats() => true;

        public static SteamAPICall_t FindLeaderboard(string name)
        {
            int index = SteamStandIn.Missing.Contains(name) ? -1 : SteamStandIn.BoardNames.IndexOf(name);
            return SteamAPI.Answer(new LeaderboardFindResult_t
            {
                m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)(index + 1) },
                m_bLeaderboardFound = (byte)(index >= 0 ? 1 : 0),
            });
        }

        /// <summary>ForceUpdate: the new score replaces the user's old one.</summary>
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod method, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            // The score details are ignored in this stub, while Steamworks stores them with the
            // score.
            var board = SteamStandIn.Board(hSteamLeaderboard);
            ulong me = SteamStandIn.LocalUser.m_SteamID;
            if (board != null)
                board[me] = nScore;
            return SteamAPI.Answer(new LeaderboardScoreUploaded_t { m_bSuccess = (byte)(board != null ? 1 : 0) });
        }

        /// <summary>
        /// Global: the ranks nRangeStart to nRangeEnd. GlobalAroundUser: the ranks that far before
        /// and after the user's, nothing when the user has no score. Friends: the user and its
        /// friends, whatever the range.
        /// </summary>
        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
        {
            var ranked = SteamStandIn.Ranked(hSteamLeaderboard);
            IEnumerable<LeaderboardEntry_t> chosen;
            switch (eLeaderboardDataRequest)
            {
                case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal:
                    chosen = ranked.Where(e => e.m_nGlobalRank >= nRangeStart && e.m_nGlobalRank <= nRangeEnd);
                    break;
                case ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser:
                    var mine = ranked.Where(e => e.m_steamIDUser == SteamStandIn.LocalUser).ToList();
                    int rank = mine.Count == 0 ? int.MinValue / 2 : mine[0].m_nGlobalRank;
                    chosen = ranked.Where(e => e.m_nGlobalRank >= rank + nRangeStart && e.m_nGlobalRank <= rank + nRangeEnd);
                    break;
                default:
                    chosen = ranked.Where(e => e.m_steamIDUser == SteamStandIn.LocalUser || SteamStandIn.Friends.Contains(e.m_steamIDUser.m_SteamID));
                    break;
            }
            return SteamStandIn.Downloaded(hSteamLeaderboard, chosen.ToList());
        }

        public static SteamAPICall_t DownloadLeaderboardEntriesForUsers(SteamLeaderboard_t hSteamLeaderboard, CSteamID[] prgUsers, int cUsers)
        {
            var users = prgUsers.Take(cUsers).ToList();
            return SteamStandIn.Downloaded(hSteamLeaderboard, SteamStandIn.Ranked(hSteamLeaderboard).Where(e => users.Contains(e.m_steamIDUser)).ToList());
        }

        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            // pDetails is left untouched here; Steamworks fills it with the details stored with
            // the entry.
            pLeaderboardEntry = default;
            if (!SteamStandIn.Entries.TryGetValue(hSteamLeaderboardEntries.m_SteamLeaderboardEntries, out var entries) || index < 0 || index >= entries.Count)
                return false;
            pLeaderboardEntry = entries[index];
            return true;
        }
    }

    /// <summary>The stand-in's own side: the server's boards and the people on them.</summary>
    public static class SteamStandIn
    {
        public static readonly CSteamID LocalUser = new CSteamID(76561190000000001);
        internal static readonly List<string> BoardNames = new List<string> { "ClearScore", "ClearTime", "SPHoldOnFrame" };
        internal static readonly List<Dictionary<ulong, int>> Boards = BoardNames.Select(_ => new Dictionary<ulong, int>()).ToList();
        internal static readonly Dictionary<ulong, string> Names = new Dictionary<ulong, string> { [LocalUser.m_SteamID] = "Player" };
        internal static readonly HashSet<ulong> Friends = new HashSet<ulong>();
        internal static readonly HashSet<string> Missing = new HashSet<string>();
        internal static readonly Dictionary<ulong, List<LeaderboardEntry_t>> Entries = new Dictionary<ulong, List<LeaderboardEntry_t>>();
        static ulong lastEntries;

        /// <summary>While set, every answer is lost on its way back, as an I/O failure.</summary>
        public static bool IOFailure;

        /// <summary>Puts another player, and its score, on a board.</summary>
        public static void SetScore(string board, ulong user, string name, int score, bool friend = false)
        {
            Boards[BoardNames.IndexOf(board)][user] = score;
            Names[user] = name;
            if (friend) Friends.Add(user);
        }

        /// <summary>Takes a board off the server, as if it had never been set up.</summary>
        public static void RemoveBoard(string board) => Missing.Add(board);

        /// <summary>The score the local user holds on a board, or null.</summary>
        public static int? MyScore(string board) =>
            Boards[BoardNames.IndexOf(board)].TryGetValue(LocalUser.m_SteamID, out var score) ? score : (int?)null;

        internal static void Reset()
        {
            foreach (var board in Boards) board.Clear();
            Friends.Clear();
            Missing.Clear();
            IOFailure = false;
            Entries.Clear();
            SteamAPI.Results.Clear();
            SteamAPI.Waiting.Clear();
            SteamUserStats.Achieved.Clear();
        }

        internal static Dictionary<ulong, int> Board(SteamLeaderboard_t handle) =>
            handle.m_SteamLeaderboard >= 1 && handle.m_SteamLeaderboard <= (ulong)Boards.Count && !Missing.Contains(BoardNames[(int)handle.m_SteamLeaderboard - 1])
                ? Boards[(int)handle.m_SteamLeaderboard - 1] : null;

        // The board's scores from the highest, ranked from 1.
        internal static List<LeaderboardEntry_t> Ranked(SteamLeaderboard_t handle) =>
            (Board(handle) ?? new Dictionary<ulong, int>()).OrderByDescending(p => p.Value).ThenBy(p => p.Key)
                .Select((p, i) => new LeaderboardEntry_t { m_steamIDUser = new CSteamID(p.Key), m_nGlobalRank = i + 1, m_nScore = p.Value }).ToList();

        internal static SteamAPICall_t Downloaded(SteamLeaderboard_t handle, List<LeaderboardEntry_t> entries)
        {
            Entries[++lastEntries] = entries;
            return SteamAPI.Answer(new LeaderboardScoresDownloaded_t
            {
                m_hSteamLeaderboard = handle,
                m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = lastEntries },
                m_cEntryCount = entries.Count,
            });
        }
    }
}
