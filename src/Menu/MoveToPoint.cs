using UnityEngine;

namespace Shooting.Menu
{
    /// <summary>
    /// Eases a menu item to DestPoint: a fifth of the way each frame.
    /// </summary>
    public class MoveToPoint : MonoBehaviour
    {
        public Vector2 DestPoint;

        private void Update()
        {
            Vector3 p = transform.localPosition;
            transform.localPosition = new Vector3(p.x + (DestPoint.x - p.x) / 5f, p.y + (DestPoint.y - p.y) / 5f, p.z);
        }
    }
}
