/*
 * Holds an RGB tint as 0 to 255 integers; ToUnityColor divides each by 255, so 255, 51, 0 gives 1,
 * 0.2, 0, with alpha 1.
 */
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// A tint on the 0 to 255 scale.
    /// </summary>
    public class MyColor
    {
        public int R;
        public int G;
        public int B;

        public MyColor(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }

        public Color ToUnityColor()
        {
            return new Color(R / 255f, G / 255f, B / 255f);
        }
    }
}
