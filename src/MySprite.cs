using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// While enabled, shows the hit circle of every enemy bullet; nothing is drawn here.
    /// </summary>
    public class MySprite : MonoBehaviour
    {
    }
}
