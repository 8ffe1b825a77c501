/*
 * Tests the player planes on a field built by Field.Start: movement and focus, drones and shots,
 * hits, the invincibility after appearing or after a miss, game over, Beril's bomb and its
 * experience levels. BulletAt drops a started bullet at a point, and Field.Tick advances frames
 * with keys held, so each hit check counts ticks from when a bullet was placed.
 */
using System.Linq;
using Shooting;
using Shooting.Interface;
using Shooting.Planes.Bullet;
using Shooting.Planes.MyPlane;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlaneTests
    {
        static BaseBullet_Touhou BulletAt(Vector2 position)
        {
            // The position is set before MyStart, so the bullet starts where it is placed.
            var bullet = ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
            bullet.GamePosition = position;
            bullet.MyStart();
            return bullet;
        }

        [Fact]
        public void MistyMovesFocusesFiresWithItsDronesAndIsHitUntilGameOver()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            var log = new System.Collections.Generic.List<string>();
            Engine.Print = log.Add;
            Field.Tick(10, KeyCode.LeftArrow);
            // Ten ticks of Left move from x 0 to -50, 5 per tick. Focused with Shift, ten ticks of
            // Right cover only 20, 2 per tick.
            Assert.Equal(new Vector2(-50, 176), plane.GamePosition);
            Field.Tick(10, KeyCode.RightArrow, KeyCode.LeftShift, KeyCode.Z);
            Assert.Equal(new Vector2(-30, 176), plane.GamePosition);
            Assert.True(plane.SlowMove);
            // Shooting while focused shows all four of MistyZ's drones.
            Assert.Equal(4, plane.SubPlaneList.Count(s => s.gameObject.activeSelf));
            Assert.Contains(ObjectManager.Instance.ObjectList, o => o is MistySubBullet);
            Assert.Contains(ObjectManager.Instance.ObjectList, o => o.GetType() == typeof(BaseMyBullet));
            Assert.Contains("sound: se_plst00", log);

            // Unhittable for 180 ticks after it appears; then a bullet on it costs a life 8 ticks later.
            BulletAt(plane.GamePosition).LifeTime = 10;
            // This 10-tick bullet sits on the plane inside its first 180 ticks, so Life stays 2.
            Field.Tick(10);
            Assert.Equal(2, plane.Life);
            Field.Tick(170);
            BulletAt(plane.GamePosition);
            Field.Tick(8);
            Assert.Equal(2, plane.Life);
            // The loss shows on the ninth tick after the bullet is placed. The plane then respawns
            // at (0, 176) with hits turned off.
            Field.Tick(1);
            Assert.Equal(1, plane.Life);
            Assert.Contains("sound: se_pldead00", log);
            Assert.Equal(new Vector2(0, 176), plane.GamePosition);
            Assert.False(plane.HitEnabled);

            // At Life 0, the next miss gives -1, which pauses the game. The 181 ticks first
            // outlast the respawn invincibility.
            plane.Life = 0;
            Field.Tick(181);
            BulletAt(plane.GamePosition);
            Field.Tick(9);
            Assert.Equal(-1, plane.Life);
            Assert.True(GlobalDataPackage.OnPause);
        }

        [Theory]
        [InlineData(MyPlaneFullName.Beril)]
        [InlineData(MyPlaneFullName.MistyZ)]
        public void AfterAMissThePlaneCannotBeHitForTheInvincibleTime(MyPlaneFullName name)
        {
            var plane = Field.Start(name);
            // Time 1000 puts the plane past its appearing invincibility, so the first bullet hits
            // within 9 ticks.
            plane.Time = 1000;
            BulletAt(plane.GamePosition).LifeTime = 5;
            Field.Tick(9);
            Assert.Equal(1, plane.Life);
            BulletAt(plane.GamePosition).LifeTime = BaseMyPlane.InvincibleTime;
            // The bullet stays on the plane through the whole invincible and death-bomb span, yet
            // Life stays 1.
            Field.Tick(BaseMyPlane.InvincibleTime + BaseMyPlane.DeathBombTime);
            Assert.Equal(1, plane.Life);
        }

        [Fact]
        public void BerilsDronesFollowPowerAndItsBombClearsBulletsAndSavesAHitPlane()
        {
            var plane = Field.Start(MyPlaneFullName.Beril);
            // Power 200 turns on the first two of the four drones.
            plane.Power = 200;
            Field.Tick(1, KeyCode.Z);
            Assert.Equal(new[] { true, true, false, false }, plane.SubPlaneList.Select(s => s.gameObject.activeSelf));
            Assert.Equal("Beril", plane.Name);

            Field.Tick(180);
            var bullet = BulletAt(plane.GamePosition + new Vector2(0, -40));
            BulletAt(plane.GamePosition);
            // Three ticks after being hit, X bombs inside the nine-tick delay: the other bullet is
            // cleared, Life stays 2 and Spell reads 2.
            Field.Tick(3);
            Field.Tick(1, KeyCode.X);
            Assert.Equal(2, plane.Spell);
            Assert.Single(ObjectManager.Instance.SpellList);
            Field.Tick(20);
            Assert.True(bullet == null);
            Assert.Equal(2, plane.Life);

            // A hit with no bomb left: a life lost, Beril's face shows the loss.
            plane.Spell = 0;
            Field.Tick(180);
            BulletAt(plane.GamePosition);
            // With Spell 0, holding X cannot bomb, so the hit lands on the ninth tick and Beril's
            // face shows the loss.
            Field.Tick(9, KeyCode.X);
            Assert.Equal(1, plane.Life);
            Assert.Equal(QBerilFace.EmotState.Loss, QBerilFace.Instance.State);

            // Past the last level of the table, experience still counts.
            var beril = (MyPlane_Beril)plane;
            beril.Level = 29;
            beril.Exp = 30001;
            beril.Exp += 100;
            // 30101 is past the 30000 that level 29 needs, which leaves 101 at level 30.
            Assert.Equal((30, 101), (beril.Level, beril.Exp));
        }
    }
}
