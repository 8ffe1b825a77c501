using Shooting;
using Shooting.Planes.Bullet;
using Shooting.Planes.MyPlane;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LaserTests
    {
        [Fact]
        public void YukaLaserGrowsLengthThenWidthFadesAtItsEndAndHitsAlongItsLongAxis()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            var laser = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<BulletYukaLaser>();
            laser.TxtureObject = SpriteManager.Instance.GetSprite("Master Spark");
            laser.GamePosition = plane.GamePosition + new Vector2(0, -20);
            laser.Direction = Mathf.PI / 2;
            laser.DesScaleWidth = 1.6f;
            laser.DesScaleLength = 3.0f;
            laser.MyStart();

            Field.Tick(60);
            Assert.Equal(3.0f, laser.ScaleLength, 2);
            Assert.Equal(0.05f, laser.ScaleWidth, 2);
            Assert.InRange(laser.Transparent, 150, 190);
            Assert.Equal(5f, laser.Region);
            Assert.Equal(2, plane.Life);

            // 20 below along the axis: out of reach at length 3 (15 + the plane's 2), in reach
            // once the laser grows past 3.6.
            plane.Time = 1000;
            laser.DesScaleLength = 9f;
            Field.Tick(30);
            Assert.Equal(1, plane.Life);

            // Across the axis, even at its full width (8 + the plane's 2), it misses a plane 14 to its side.
            plane.GamePosition = laser.GamePosition + new Vector2(14, 0);
            plane.Time = 1000;
            Field.Tick(380);
            Assert.Equal(1, plane.Life);
            Assert.InRange(laser.Transparent, 40, 80);
            Field.Tick(32);
            Assert.True(laser == null);
        }
    }
}
