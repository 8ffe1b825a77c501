using UnityEngine;

namespace Shooting.Menu
{
    /// <summary>
    /// Blurs the title screen's background while OnBlur is set; nothing is drawn here.
    /// </summary>
    public class TitleBlurCtrl : MonoBehaviour
    {
        public bool OnBlur;
    }
}
