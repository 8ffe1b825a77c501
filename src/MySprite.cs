using System.Collections.Generic;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// While enabled, shows the hit circle of every enemy bullet: each frame HitCircles holds their
    /// centres (x, y) and radii (z).
    /// </summary>
    public class MySprite : MonoBehaviour
    {
        public List<Vector3> HitCircles = new List<Vector3>();

        private void LateUpdate()
        {
            HitCircles.Clear();
            foreach (BaseObject bullet in ObjectManager.Instance.EnemyBulletList)
                HitCircles.Add(new Vector3(bullet.GamePosition.x, bullet.GamePosition.y, bullet.Region * bullet.Scale));
        }
    }
}
