/*
 * Keeps one object across scenes that starts the Steam API when it wakes and marks an achievement
 * by its enum name, storing the user's stats right after; a later copy destroys its own object.
 */
using Steamworks;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Unlocks achievements on Steam.
    /// </summary>
    public class SteamStatsAndAchievements : MonoBehaviour
    {
        public static SteamStatsAndAchievements Instance = null;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                SteamAPI.Init();
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public void SetAchievement(BXM_Achi achievement)
        {
            SteamUserStats.SetAchievement(achievement.ToString());
            SteamUserStats.StoreStats();
        }
    }
}
