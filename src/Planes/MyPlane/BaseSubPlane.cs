using UnityEngine;

namespace Shooting.Planes.MyPlane
{
    /// <summary>
    /// A drone of the player's plane: it moves with the plane and flies to DestPoint at up to
    /// MaxVelocity. The plane runs it (MyUpdate) while it is enabled.
    /// </summary>
    public class BaseSubPlane : BaseObject
    {
        public float ShootDirection = -Mathf.PI / 2;

        public override void Init()
        {
            base.Init();
            OnMovePoint = true;
            MaxVelocity = 10f;
        }

        /// <summary>Shows the drone, or hides it.</summary>
        public void SetEnable(bool enable)
        {
            gameObject.SetActive(enable);
        }

        /// <summary>One of the plane's main shots, from the drone along ShootDirection.</summary>
        public override void Shoot()
        {
            BaseMyBullet bullet = Instantiate(MyPlane.MyBul).GetComponent<BaseMyBullet>();
            bullet.GamePosition = GamePosition;
            bullet.Direction = ShootDirection;
            bullet.AngleWithDirection = true;
            bullet.Velocity = 20f;
            bullet.HiRes = true;
            bullet.MyStart();
        }
    }
}
