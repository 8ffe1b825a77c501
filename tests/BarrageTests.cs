/*
 * Runs barrage scripts end to end: script text is written to disk or passed inline as CS_Data,
 * handed to Generate_CSController at a position, and Field.Tick advances frames so the test can
 * count what each line produces. The checks cover firing frames, aimed angles, grazes and hits, an
 * enemy's death and item drop, and the refusal of bad scripts.
 */
using System.IO;
using System.Linq;
using Shooting;
using Shooting.Planes.Bullet;
using Shooting.Planes.CS;
using Shooting.Planes.MyPlane;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BarrageTests
    {
        const string Script =
            "# a ring, a laser and an enemy, then two bullets at the plane\n" +
            "Bullet from=1 ways=8 range=360 speed=0 sprite=bmBullet0_13 life=30\n" +
            "StraightLaser from=5 angle=0 length=2 width=1 sprite=Laser0_13 life=30\n" +
            "Enemy from=10 x=0 y=0 speed=0 hp=40 items=BluePoint*2,RedPoint\n" +
            "Bullet from=40 x=0 y=260 speed=0 life=5 region=4\n" +
            "Bullet from=60 x=12 y=260 speed=0 life=10 region=4\n";

        [Fact]
        public void AScriptFiresOnItsFramesAndItsEnemyFallsToShotsAndDropsItems()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            Directory.CreateDirectory("UserBarrage/Test");
            File.WriteAllText("UserBarrage/Test/01.brg", Script);
            var controller = ObjectManager.Instance.Generate_CSController(GlobalDataPackage.PresentStageData.LoadCS("UserBarrage\\Test\\01.brg"), new Vector2(0, -84));
            var bullets = ObjectManager.Instance.EnemyBulletList;

            // Ticks add up: after 1 tick the from=1 ring of 8 ways is out, after 5 the from=5
            // laser, after 10 the from=10 enemy.
            Field.Tick(1);
            Assert.Equal(8, bullets.Count(b => b is Bullet_Touhou_01));
            Field.Tick(4);
            Assert.Single(bullets.OfType<BulletLaser>());
            Field.Tick(5);
            var enemy = Assert.Single(ObjectManager.Instance.EnemyPlaneList.OfType<EnemyPlane>());
            // The line's x=0 y=0 puts the enemy on the controller's own position, so script
            // coordinates count from where the controller was generated.
            Assert.Equal(new Vector2(0, -84), enemy.GamePosition);

            // Invincible until tick 181: the bullet fired onto the plane at tick 40 does nothing.
            Field.Tick(40);
            Assert.Equal(2, plane.Life);
            // Between ticks 50 and 70 the from=60 bullet appears, 12 to the side of where the
            // from=40 one was: near enough to graze, not to hit, so Graze is 1 and Life stays 2.
            plane.Time = 1000;
            Field.Tick(20);
            Assert.Equal(1, plane.Graze);
            Assert.Equal(2, plane.Life);
            plane.Time = 0;

            // Misty's shots kill the enemy; its items fall to the plane below.
            Field.Tick(20, KeyCode.Z);
            // Object's overloaded == makes a destroyed enemy equal null.
            Assert.True(enemy == null);
            Field.Tick(150);
            // BluePoint*2 on the Enemy line means two blue items; 150 ticks later both have
            // reached the plane and been counted.
            Assert.Equal(2, plane.BluePoint);
            Assert.True(plane.Score >= 2 * plane.HighItemScore / 5);
            Field.Tick(1);
            Assert.True(controller == null);
        }

        [Fact]
        public void AnAimedLineFiresAtThePlaneAndAGivenAngleOffsetsFromThatBearing()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            ObjectManager.Instance.Generate_CSController(new CS_Data("Bullet aim=1 speed=1\nBullet aim=1 angle=30 speed=1", "inline"), plane.GamePosition + new Vector2(100, 0));
            Field.Tick(1);
            // The controller sits 100 to the right of the plane, so the bearing to the plane is
            // 180 degrees; angle=30 adds 30 to it, giving 210.
            Assert.Equal(new[] { 180.0, 210.0 }, ObjectManager.Instance.EnemyBulletList.Select(b => System.Math.Round(b.DirectionDegree)));
        }

        [Fact]
        public void ABulletOnThePlaneHitsItAndScriptsWithUnknownKeysOrModesAreRefused()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            plane.Time = 1000;
            ObjectManager.Instance.Generate_CSController(new CS_Data("Bullet x=0 y=0 speed=0", "inline"), plane.GamePosition);
            Field.Tick(10);
            // A speed 0 bullet made right on the plane costs it one life within 10 ticks.
            Assert.Equal(1, plane.Life);

            // An unknown key (colour) gives InvalidDataException, an unknown emitter kind (Beam)
            // gives ArgumentException.
            Assert.Throws<InvalidDataException>(() => new CS_Data("Bullet colour=3", "bad"));
            Assert.Throws<System.ArgumentException>(() => new CS_Data("Beam from=1", "bad"));
        }
    }
}
