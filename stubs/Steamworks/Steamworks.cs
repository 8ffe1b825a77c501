// Stand-in for Steamworks (the Steam client API): not its code; written from the calls in src/.
// There is no Steam here: the one local user is signed in and what it unlocks is kept in memory.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => true;
        public static void RunCallbacks() { }
    }

    public static class SteamUserStats
    {
        internal static readonly HashSet<string> Achieved = new HashSet<string>();

        public static bool SetAchievement(string name)
        {
            if (Achieved.Add(name)) Engine.Print("achievement: " + name);
            return true;
        }

        public static bool StoreStats() => true;
    }
}
