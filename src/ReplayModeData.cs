namespace Shooting
{
    /// <summary>
    /// Set while a replay started from the replay list plays, so the main menu reopens the list on
    /// its slot (MenuIndex) when the replay ends.
    /// </summary>
    public static class ReplayModeData
    {
        public static bool OnReplay;
        public static int MenuIndex;
    }
}
