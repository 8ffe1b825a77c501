using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// A pickup: it rises, then falls, and is collected when the plane touches it. While the plane
    /// is in the top quarter of the field, every item flies to it.
    /// </summary>
    public class Item : BaseObject
    {
        public ItemType Type;

        public override void Init()
        {
            TxtureObject = SpriteManager.Instance.GetSprite("Item" + Type);
            Velocity = 2f;
            Direction = -Mathf.PI / 2;
            HiRes = true;
        }

        public override void Ctrl()
        {
            if (MyPlane.GamePosition.y < BoundRect.yMin + BoundRect.height / 4)
            {
                Velocity = 8f;
                Direction = Mathf.Atan2(MyPlane.GamePosition.y - GamePosition.y, MyPlane.GamePosition.x - GamePosition.x);
            }
            else if (Direction < 0)
            {
                // Rising slows to a stop, then the item falls at up to 3 a tick.
                Velocity -= 0.1f;
                if (Velocity <= 0)
                {
                    Direction = Mathf.PI / 2;
                }
            }
            else
            {
                Direction = Mathf.PI / 2;
                Velocity = Mathf.Clamp(Velocity + 0.1f, 0, 3f);
            }
            base.Ctrl();
        }

        public override void HitCheckAll()
        {
            if (MyPlane.ShootEnabled && GetDistance(MyPlane) < 24)
            {
                MyPlane.GetItem(this);
                LifeTime = 0;
            }
        }
    }
}
