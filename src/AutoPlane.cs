using System.Collections.Generic;
using System.Linq;
using Shooting.Data;
using Shooting.Planes.CS;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// The autopilot. Each tick it takes BulletInfo snapshots of the enemy bullets and of the enemies
    /// (which kill on contact), follows them a few ticks ahead (BerilData's AILookAhead) and tries
    /// the plane's moves: staying, then the eight directions at low speed, then at high speed. It
    /// takes the first move that stays clear all that time, or else the one that is hit latest.
    /// </summary>
    public class AutoPlane : MonoBehaviour
    {
        public Vector2 Steer(BaseMyPlane plane)
        {
            List<BulletInfo> bullets = new List<BulletInfo>();
            List<Vector2> origins = new List<Vector2>();
            foreach (BaseObject bullet in ObjectManager.Instance.EnemyBulletList.Concat(ObjectManager.Instance.EnemyPlaneList.OfType<EnemyPlane>()))
            {
                if (bullet.Region > 0)
                {
                    bullets.Add(new BulletInfo(bullet, true));
                    origins.Add(bullet.GamePosition);
                }
            }
            BulletInfo me = new BulletInfo(plane, false);
            me.Region += BerilData.Instance.AIMargin;
            Vector2 best = Vector2.zero;
            int bestTicks = -1;
            foreach (float speed in new[] { 0, plane.LowSpeed, plane.HighSpeed })
            {
                for (int d = 0; d < (speed == 0 ? 1 : 8); d++)
                {
                    Vector2 step = new Vector2(Mathf.Cos(d * Mathf.PI / 4), Mathf.Sin(d * Mathf.PI / 4)) * speed;
                    int ticks = ClearTicks(plane, me, step, bullets, origins);
                    if (ticks > bestTicks)
                    {
                        best = step;
                        bestTicks = ticks;
                    }
                    if (ticks == BerilData.Instance.AILookAhead)
                    {
                        return best;
                    }
                }
            }
            return best;
        }

        // How many ticks the plane, moving by step each tick, stays clear of the bullets.
        private int ClearTicks(BaseMyPlane plane, BulletInfo me, Vector2 step, List<BulletInfo> bullets, List<Vector2> origins)
        {
            Vector2 start = plane.GamePosition;
            for (int t = 1; t <= BerilData.Instance.AILookAhead; t++)
            {
                Vector2 p = start + step * t;
                me.GamePosition = new Vector2(Mathf.Clamp(p.x, plane.BoundRect.xMin + 8, plane.BoundRect.xMax - 8), Mathf.Clamp(p.y, plane.BoundRect.yMin + 16, plane.BoundRect.yMax - 16));
                for (int i = 0; i < bullets.Count; i++)
                {
                    BulletInfo b = bullets[i];
                    b.GamePosition = origins[i] + new Vector2(Mathf.Cos(b.Direction), Mathf.Sin(b.Direction)) * (b.Velocity * t);
                    if (b.HitCheck(me))
                    {
                        return t - 1;
                    }
                }
            }
            return BerilData.Instance.AILookAhead;
        }
    }
}
