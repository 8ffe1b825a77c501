using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
    /// <summary>
    /// The music room's display of the music: its Image eases to the alpha DestAlpha (0 to 1).
    /// </summary>
    public class AudioVisualizer : MonoBehaviour
    {
        public float DestAlpha = 1f;

        private void Update()
        {
            Image image = GetComponent<Image>();
            Color c = image.color;
            image.color = new Color(c.r, c.g, c.b, c.a + (DestAlpha - c.a) / 10f);
        }
    }
}
