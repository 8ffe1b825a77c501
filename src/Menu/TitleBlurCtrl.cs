using UnityEngine;

namespace Shooting.Menu
{
    /// <summary>
    /// Blurs the title screen's background while OnBlur is set: Blur eases to 1, and back to 0.
    /// </summary>
    public class TitleBlurCtrl : MonoBehaviour
    {
        public bool OnBlur;
        public float Blur;

        private void Update()
        {
            Blur += ((OnBlur ? 1f : 0f) - Blur) / 10f;
        }
    }
}
