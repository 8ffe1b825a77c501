using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Tints every sprite of a rig made of several sprites: all SpriteRenderers under the object.
    /// </summary>
    public class ColorManagerAnima2d : MonoBehaviour
    {
        public void SetColor(Color color)
        {
            foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
            {
                sr.color = color;
            }
        }
    }
}
