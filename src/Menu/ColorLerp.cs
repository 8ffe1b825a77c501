using UnityEngine;

namespace Shooting.Menu
{
    /// <summary>
    /// Eases the alpha of the SpriteRenderer on its object towards DestAlpha (0 to 1).
    /// </summary>
    public class ColorLerp : MonoBehaviour
    {
        public float DestAlpha = 1f;

        private void Update()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            Color c = sr.color;
            sr.color = new Color(c.r, c.g, c.b, c.a + (DestAlpha - c.a) / 10f);
        }
    }
}
