using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// The screen warp drawn around a boss: whether it is on, and its tint.
    /// </summary>
    public static class WarpController
    {
        public static bool WarpEnabled;
        public static Color WarpColor = Color.white;
    }
}
