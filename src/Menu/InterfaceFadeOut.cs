using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
    /// <summary>
    /// Fades the screen to black over FadeTime frames through the Image on its object.
    /// </summary>
    public class InterfaceFadeOut : MonoBehaviour
    {
        public int FadeTime = 18;
        private int Frame;

        private void Update()
        {
            Frame++;
            Image image = GetComponent<Image>();
            image.color = new Color(0, 0, 0, Mathf.Min(1f, (float)Frame / FadeTime));
        }
    }
}
