using UnityEngine;

namespace Shooting.Menu
{
    /// <summary>
    /// Eases a title or a page to DestPoint, slower than MoveToPoint: a tenth of the way each frame.
    /// </summary>
    public class MoveToPoint2 : MonoBehaviour
    {
        public Vector3 DestPoint;

        private void Update()
        {
            Vector3 p = transform.localPosition;
            transform.localPosition = p + new Vector3((DestPoint.x - p.x) / 10f, (DestPoint.y - p.y) / 10f, (DestPoint.z - p.z) / 10f);
        }
    }
}
