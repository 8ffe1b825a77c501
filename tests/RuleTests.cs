/*
 * Checks game rules without menus: circle and ellipse overlap in BulletInfo.HitCheck, lives and
 * bombs granted from points and score, a spell card that stops when its boss loses a life,
 * bullets' timed speed change and events, and the barrage text cache. Field.Start sets up the
 * player plane and stage data for a test, and Field.Tick advances the game by a given number of
 * ticks.
 */
using System.IO;
using Barrage;
using Shooting;
using Shooting.Planes.Bullet;
using Shooting.Planes.CS;
using Shooting.Planes.MyPlane;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        [Fact]
        public void CirclesThatOnlyTouchMissAndAnEllipseReachesFurtherAlongItsAxis()
        {
            var a = new BulletInfo { Region = 4, GamePosition = Vector2.zero };
            var b = new BulletInfo { Region = 2, GamePosition = new Vector2(6, 0) };
            // The radii 4 and 2 add up to 6, so at a distance of exactly 6 the circles only touch
            // and do not count as a hit.
            Assert.False(a.HitCheck(b));
            b.GamePosition = new Vector2(5.9f, 0);
            Assert.True(a.HitCheck(b));
            // With a second argument of 0, the same overlap reports no hit.
            Assert.False(a.HitCheck(b, 0));

            // Stretched fourfold along its direction, which points up the y axis, a reaches b at
            // (0, 15), far beyond 4 + 2, while at (6, 0), across the axis, it still misses.
            a.ScaleLength = 4;
            a.Direction = Mathf.PI / 2;
            a.AngleWithDirection = true;
            b.GamePosition = new Vector2(0, 15);
            Assert.True(a.HitCheck(b));
            b.GamePosition = new Vector2(6, 0);
            Assert.False(a.HitCheck(b));
        }

        [Fact]
        public void PointsGiveLivesAndBombsAtTheirThresholdsOnce()
        {
            var plane = Field.Start(MyPlaneFullName.MistyZ);
            Assert.Equal(50, plane.NextBluePoint);
            var item = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Item>();
            item.GamePosition = new Vector2(0, -200);
            item.Type = ItemType.BluePoint;
            // Fifty blue points reach the first threshold of 50 and add 500 000 to the score, 10
            // 000 each here.
            for (int i = 0; i < 50; i++) plane.GetItem(item);
            Assert.Equal(3, plane.Life);
            // After the life is given, the next threshold moves on to 150.
            Assert.Equal(150, plane.NextBluePoint);
            Assert.Equal(50 * 10000, plane.Score);
            item.Type = ItemType.GreenPoint;
            // Fifty green points raise the bomb count to 4.
            for (int i = 0; i < 50; i++) plane.GetItem(item);
            Assert.Equal(4, plane.Spell);

            // A score set from a replay counts its lives as given; the next 10 000 000 gives one.
            plane.Score = 19999990;
            plane.SetLifeUpCountByScore();
            // From 19 999 990, adding 5 gives 19 999 995, still short of 20 000 000, so no life;
            // the next 5 reaches it and gives one.
            plane.AddScore(5);
            Assert.Equal(3, plane.Life);
            plane.AddScore(5);
            Assert.Equal(4, plane.Life);
            // The high score follows the score once the score passes it.
            Assert.Equal(20000000, plane.HiScore);

            plane.NextBluePoint = 300;
            plane.SetGBLevel();
            plane.BluePoint = 299;
            item.Type = ItemType.BluePoint;
            plane.GetItem(item);
            // Set to 300, then reached from 299 by one more blue point, the threshold moves on to
            // 500.
            Assert.Equal(500, plane.NextBluePoint);
        }

        [Fact]
        public void AnEmitterShootsEachTickUntilItsBossChangesPhase()
        {
            var log = new System.Collections.Generic.List<string>();
            Field.Start(MyPlaneFullName.MistyZ);
            Engine.Print = log.Add;
            var boss = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<BaseBoss>();
            boss.Life = 2;
            boss.HealthPoint = 100;
            // The boss is made unremovable so it stays on the field while its life count changes.
            boss.UnRemoveable = true;
            boss.MyStart();
            var card = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCard02_05>();
            card.MyStart();
            Field.Tick(30);
            // Within 30 ticks the card has fired at least once, as its sound shows.
            Assert.Contains("sound: se_ch02", log);
            boss.Life = 1;
            Field.Tick(2);
            // A destroyed component compares equal to null, so this shows the card is removed
            // within 2 ticks of the boss's life falling from 2 to 1.
            Assert.True(card == null);
        }

        [Fact]
        public void BulletsStepTheirSpeedAndRunTheirEventsOnTheirOwnTicks()
        {
            Field.Start(MyPlaneFullName.MistyZ);
            var bullet = (Bullet_Touhou_01)ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
            bullet.Velocity = 2;
            bullet.Time1 = 5;
            bullet.Velocity1 = 0;
            var group = new EventGroup();
            // The event changes the field named Matrial to 2 at tick 3.
            group.EventList.Add(new EventCS { changetime = 3, condition = 1, changename = (int)BarrageData.ElementName.Matrial, res = 2 });
            bullet.EventGroupList.Add(group);
            bullet.MyStart();
            Field.Tick(2);
            // At tick 2 the event has not yet run; at tick 3 it has.
            Assert.Equal(0, bullet.Material);
            Field.Tick(1);
            Assert.Equal(2, bullet.Material);
            Field.Tick(7);
            // Speed 2 for the first 5 ticks moves the bullet 10, and speed 0 after tick 5 keeps it
            // there through tick 10.
            Assert.Equal(new Vector2(10, 0), bullet.GamePosition);
        }

        [Fact]
        public void TheBarrageCacheKeysEveryFileByItsBackslashPathAndLoadCSFallsBackToTheFile()
        {
            Field.Start(MyPlaneFullName.MistyZ);
            Directory.CreateDirectory("UserBarrage/Cache/A-1");
            // The file is written with forward slashes, but the assertion below finds it under a
            // backslash key.
            File.WriteAllText("UserBarrage/Cache/A-1/00.brg", "Bullet from=3");
            GlobalDataPackage.LoadBarrageCathe("UserBarrage\\Cache\\");
            Assert.Equal("Bullet from=3", GlobalDataPackage.BarrageCathe["UserBarrage\\Cache\\A-1\\00.brg"]);

            var data = GlobalDataPackage.PresentStageData;
            var cached = new CS_Data("Bullet from=7", "UserBarrage\\Cache\\A-1\\00.brg");
            data.CS_Cathe.Add(cached.Name, cached);
            // A name already in CS_Cathe returns that exact object without reading anything.
            Assert.Same(cached, data.LoadCS("UserBarrage\\Cache\\A-1\\00.brg"));
            data.ClearCSCathe();
            // Once the cache is cleared, LoadCS reads the file text "Bullet from=3", whose last
            // tick is 3.
            Assert.Equal(3, data.LoadCS("UserBarrage\\Cache\\A-1\\00.brg").LastTick);
        }
    }
}
