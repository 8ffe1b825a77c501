/*
 * The same column of bullets falls on the plane twice: with no key held it costs a life (Life 1)
 * and the AI mark stays transparent; with C held for the 60 ticks no life is lost, RepAITime
 * reaches 60, the mark turns opaque and the plane's x leaves 0.
 */
using Shooting;
using Shooting.Planes.MyPlane;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AutopilotTests
    {
        // A column of bullets falling at 4 a tick, straight onto the plane.
        static void Rain(BaseMyPlane plane)
        {
            for (int i = 1; i <= 5; i++)
            {
                var bullet = ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
                // Bullet i starts 40·i away, so at 4 a tick it arrives after 10·i ticks: 10 to 50,
                // all inside a 60-tick run.
                bullet.GamePosition = plane.GamePosition + new Vector2(0, -40 * i);
                bullet.Velocity = 4;
                bullet.Direction = Mathf.PI / 2;
                bullet.MyStart();
            }
        }

        [Fact]
        public void WithCHeldTheAutopilotFliesClearOfBulletsThatHitThePlaneLeftAlone()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            var mark = Object.FindObjectsOfType<AIMark>()[0].GetComponent<SpriteRenderer>();
            plane.Time = 1000;
            Rain(plane);
            Field.Tick(60);
            Assert.Equal(1, plane.Life);
            Assert.Equal(0f, mark.color.a);

            plane.Time = 1000;
            Rain(plane);
            Field.Tick(60, KeyCode.C);
            Assert.Equal(1, plane.Life);
            Assert.True(plane.lastC);
            Assert.Equal(60, plane.RepAITime);
            Assert.Equal(1f, mark.color.a);
            Assert.NotEqual(0f, plane.GamePosition.x);
        }
    }
}
