using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// The screen warp drawn around a boss: whether it is on, and its tint, set directly or as
    /// one of the preset tints by WarpColorKey (0 white, 1 violet).
    /// </summary>
    public static class WarpController
    {
        private static readonly Color[] Presets = { Color.white, new Color(238 / 255f, 130 / 255f, 238 / 255f) };
        private static int colorKey;
        public static bool WarpEnabled;
        public static Color WarpColor = Color.white;

        public static int WarpColorKey
        {
            get { return colorKey; }
            set
            {
                colorKey = value;
                WarpColor = Presets[value];
            }
        }
    }
}
