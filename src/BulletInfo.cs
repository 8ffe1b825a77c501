/*
 * Holds a snapshot of an object's position, motion, scale and collision radius, and tests whether
 * another snapshot overlaps it. CopyInfoFormObj fills the snapshot from a BaseObject and copies
 * any bound object into a fresh BulletInfo. HitCheck uses a circle test when ScaleLength equals
 * ScaleWidth and an ellipse test otherwise. Both tests first run cheap bounding-box rejections,
 * and GetDistance and GetDirection supply the geometry they need.
 */
using UnityEngine;

namespace Shooting
{
    public class BulletInfo
    {
        public bool OriginalBullet;
        public Vector2 GamePosition;
        public float Velocity;
        public float Direction;
        public float Region;
        public bool AngleWithDirection;
        public float Angle;
        public float Scale = 1f;
        public float ScaleLength = 1f;
        public float ScaleWidth = 1f;
        /// <summary>
        /// Snapshot of the bound object. It stays null unless the source had a binding, and each
        /// level of binding gets its own new instance.
        /// </summary>
        public BulletInfo BindingObj;
        public BulletInfo()
        {

        }
        public BulletInfo(BaseObject baseObject, bool OriginalBullet)
        {
            // The copy runs before the flag is set, so the flag passed in is the one that stays.
            CopyInfoFormObj(baseObject);
            this.OriginalBullet = OriginalBullet;
        }
        public void CopyInfoFormObj(BaseObject baseObject)
        {
            GamePosition = baseObject.GamePosition;
            Velocity = baseObject.Velocity;
            Direction = baseObject.Direction;
            Region = baseObject.Region;
            Scale = baseObject.Scale;
            ScaleLength = baseObject.ScaleLength;
            ScaleWidth = baseObject.ScaleWidth;
            AngleWithDirection = baseObject.AngleWithDirection;
            Angle = baseObject.Angle;
            // The binding chain is copied depth-first, one new BulletInfo per level, and copying
            // stops where BindingObj is null.
            if (baseObject.BindingObj != null)
            {
                BindingObj = new BulletInfo();
                BindingObj.CopyInfoFormObj(baseObject.BindingObj);
            }
        }
        public virtual bool HitCheck(BulletInfo Target)
        {
            // Uses this object's own Region as the collision radius.
            return HitCheck(Target, Region);
        }
        public virtual bool HitCheck(BulletInfo Target, float Radius)
        {
            // A radius of zero or less never hits, so an object with Region 0 can't collide.
            if (Radius <= 0) return false;
            // Equal length and width scales mean a circle of radius Scale * Radius.
            if (ScaleLength == ScaleWidth)
            {
                // The four axis checks reject targets whose box, padded by Target.Scale *
                // Target.Region, lies wholly outside this object's box before any square root is
                // taken.
                if (Target.GamePosition.y + Target.Scale * Target.Region < GamePosition.y - Scale * Radius) return false;
                if (Target.GamePosition.y - Target.Scale * Target.Region > GamePosition.y + Scale * Radius) return false;
                if (Target.GamePosition.x + Target.Scale * Target.Region < GamePosition.x - Scale * Radius) return false;
                if (Target.GamePosition.x - Target.Scale * Target.Region > GamePosition.x + Scale * Radius) return false;
                // For example, with both scales at 1, Radius 2 and target Region 2: a distance of
                // 5 gives 5 - 2 = 3, which is not under 2, so no hit; a distance of 3 gives 1 < 2,
                // a hit.
                if (GetDistance(Target) - Target.Region * Target.Scale < Radius * Scale)
                {
                    return true;
                }
            }
            else
            {
                float edgeXL, edgeXR, edgeYU, edgeYD;
                {
                    // Ends of the long axis, ScaleLength * Radius either side of the centre along
                    // Direction.
                    float leftX = GamePosition.x - ScaleLength * Radius * Mathf.Cos(Direction);
                    float downY = GamePosition.y - ScaleLength * Radius * Mathf.Sin(Direction);
                    float rightX = GamePosition.x + ScaleLength * Radius * Mathf.Cos(Direction);
                    float upY = GamePosition.y + ScaleLength * Radius * Mathf.Sin(Direction);
                    // Sorts the ends so that edgeXL is never greater than edgeXR, whichever way
                    // Direction points.
                    if (leftX > rightX)
                    {
                        edgeXR = leftX;
                        edgeXL = rightX;
                    }
                    else
                    {
                        edgeXR = rightX;
                        edgeXL = leftX;
                    }
                    // edgeYU takes the smaller y and edgeYD the larger.
                    if (downY > upY)
                    {
                        edgeYU = upY;
                        edgeYD = downY;
                    }
                    else
                    {
                        edgeYD = upY;
                        edgeYU = downY;
                    }
                }
                // Both semi-axes are grown by the target's scaled radius, so the ellipse test
                // below treats the target as a point.
                float RadiusL = Radius * ScaleLength + Target.Region * Target.Scale, RadiusW = Radius * ScaleWidth + Target.Region * Target.Scale;

                // Box rejection around the long axis, padded on every side by RadiusL.
                if (Target.GamePosition.y - Target.Region * Target.Scale > edgeYD + RadiusL) return false;
                if (Target.GamePosition.y + Target.Region * Target.Scale < edgeYU - RadiusL) return false;
                if (Target.GamePosition.x - Target.Region * Target.Scale > edgeXR + RadiusL) return false;
                if (Target.GamePosition.x + Target.Region * Target.Scale < edgeXL - RadiusL) return false;
                float x, y, Dis, Dir;
                // The ellipse turns with the motion when AngleWithDirection is set; otherwise
                // Angle alone fixes it.
                float direction = AngleWithDirection ? Direction + Angle : Angle;
                Dis = GetDistance(Target);
                Dir = GetDirection(Target);
                // Rotates the offset to the target into the ellipse's frame: x runs along the long
                // axis and y along the short one.
                x = Dis * Mathf.Cos(direction - Dir);
                y = Dis * Mathf.Sin(direction - Dir);
                // Point-in-ellipse test. For example, with RadiusL 6, RadiusW 3, x = 3 and y = 2:
                // 4/9 + 9/36 ≈ 0.69 < 1, so it is a hit.
                if (y * y / RadiusW / RadiusW + x * x / RadiusL / RadiusL < 1)
                {
                    return true;
                }
            }
            return false;

        }
        public float GetDirection(BulletInfo Target)
        {
            return GetDirection(Target.GamePosition);
        }
        public float GetDirection(Vector2 TargetGamePosition)
        {
            // Atan2 of self minus target points from the target back to this object, and adding PI
            // turns it to point at the target, in the range (0, 2PI]. A target straight along +x
            // gives Atan2(0, -d) = PI, so the result is 2PI.
            return Mathf.PI + Mathf.Atan2(GamePosition.y - TargetGamePosition.y, GamePosition.x - TargetGamePosition.x);
        }
        public float GetDistance(BulletInfo Target)
        {
            return GetDistance(Target.GamePosition);
        }
        public float GetDistance(Vector2 TargetGamePosition)
        {
            // Straight-line distance between the two positions.
            return (TargetGamePosition - GamePosition).magnitude;
        }
    }
}
