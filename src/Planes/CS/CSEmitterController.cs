/*
 * Plays a barrage script on the controller's own tick count. Each tick, Ctrl checks every emitter
 * in Data, and on the emitter's ticks Fire works out the origin and the spread for that volley.
 * Launch then builds one bullet, laser or enemy per direction. Spawned enemies are kept in
 * Enemies, which At-emitters fire from and which OutBoundary waits on.
 */
using System.Collections.Generic;
using Shooting.Planes.Bullet;
using UnityEngine;

namespace Shooting.Planes.CS
{
    /// <summary>
    /// Runs a barrage script (see CS_Data) on its own clock, Time: each emitter fires its volleys on
    /// the ticks the script names. It ends after its last tick, once its enemies are gone.
    /// </summary>
    public class CSEmitterController : BaseObject
    {
        public CS_Data Data;
        /// <summary>A bullet clear does not stop it.</summary>
        public bool Undispear;
        /// <summary>The script's enemies, in the order it made them.</summary>
        public List<EnemyPlane> Enemies = new List<EnemyPlane>();

        public override void Init()
        {
            UnRemoveable = true;
        }

        public override void Ctrl()
        {
            base.Ctrl();
            foreach (CS_Data.Emitter e in Data.Emitters)
            {
                // An emitter fires on tick From and then every Every ticks through To; From 30,
                // Every 10 and To 60 fire on ticks 30, 40, 50 and 60 as volleys 0 to 3.
                if (Time >= e.From && Time <= e.To && (Time - e.From) % e.Every == 0)
                {
                    Fire(e, (Time - e.From) / e.Every);
                }
            }
        }

        public override bool OutBoundary()
        {
            // Past LastTick it waits until every spawned enemy is gone, since destroyed Unity
            // objects compare equal to null; with no enemies TrueForAll is true, so it ends on the
            // first tick after LastTick.
            return base.OutBoundary() || (Time > Data.LastTick && Enemies.TrueForAll(x => x == null));
        }

        private void Fire(CS_Data.Emitter e, int volley)
        {
            Vector2 origin = GamePosition + new Vector2(e.X, e.Y);
            if (e.At >= 0)
            {
                // At names an enemy by spawn order; a volley whose enemy is not made yet or
                // already destroyed is skipped.
                if (e.At >= Enemies.Count || Enemies[e.At] == null)
                {
                    return;
                }
                origin = Enemies[e.At].GamePosition;
            }
            // Angles stay in degrees until the direction below; Spin turns each volley further, so
            // Angle 90 with Spin 5 gives 105 on volley 3.
            float angle = e.Angle + e.Spin * volley;
            if (e.Aim != 0)
            {
                // With Aim set, Angle becomes an offset from the line between origin and the
                // player.
                angle += Mathf.Atan2(MyPlane.GamePosition.y - origin.y, MyPlane.GamePosition.x - origin.x) * 180 / Mathf.PI;
            }
            for (int i = 0; i < e.Ways; i++)
            {
                // A full circle spaces the ways evenly, so 8 ways are 45 degrees apart; a narrower
                // Range fans them from -Range/2 to +Range/2, so Range 60 with 4 ways gives offsets
                // -30, -10, 10 and 30.
                float step = e.Range >= 360 ? 360f / e.Ways : e.Ways > 1 ? e.Range / (e.Ways - 1) : 0;
                float direction = (angle + (e.Range >= 360 ? 0 : -e.Range / 2) + step * i) * Mathf.PI / 180;
                Launch(e, origin, direction);
            }
        }

        private void Launch(CS_Data.Emitter e, Vector2 origin, float direction)
        {
            BaseObject shot;
            switch (e.Mode)
            {
                case EmitterMode.Bullet:
                    // Generate_Bullet always builds a Bullet_Touhou_01, so the cast holds.
                    Bullet_Touhou_01 bullet = (Bullet_Touhou_01)ObjectManager.Instance.Generate_Bullet(BulletType.Bullet_Touhou_01);
                    bullet.Time1 = e.Time1;
                    bullet.Velocity1 = e.Speed1;
                    bullet.Time2 = e.Time2;
                    bullet.Velocity2 = e.Speed2;
                    bullet.ColorType = e.Color;
                    bullet.AngleWithDirection = true;
                    shot = bullet;
                    break;
                case EmitterMode.StraightLaser:
                    BulletLaser laser = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<BulletLaser>();
                    laser.DesScaleLength = e.Length;
                    laser.DesScaleWidth = e.Width;
                    laser.ScaleWidth = 0.05f;
                    // The laser first grows to its length, then to its width, 0.05 a tick.
                    laser.CtrlCall = () =>
                    {
                        if (laser.ScaleLength < laser.DesScaleLength)
                        {
                            laser.ScaleLength += 0.05f;
                        }
                        else if (laser.ScaleWidth < laser.DesScaleWidth)
                        {
                            laser.ScaleWidth += 0.05f;
                        }
                    };
                    shot = laser;
                    break;
                case EmitterMode.RadialLaser:
                    Bullet_RadialLaser radial = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Bullet_RadialLaser>();
                    radial.MaxScaleL = e.Length;
                    radial.MaxScaleW = e.Width;
                    // Time1 is how many ticks the radial laser stays a warning line that hits
                    // nothing.
                    radial.UnmatchedTime = e.Time1;
                    radial.ScaleWidth = 0.1f;
                    shot = radial;
                    break;
                case EmitterMode.Enemy:
                    EnemyPlane enemy = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<EnemyPlane>();
                    enemy.Type = e.Type;
                    enemy.HealthPoint = e.HP;
                    enemy.Items = e.Items;
                    // Appending keeps spawn order, which At indexes.
                    Enemies.Add(enemy);
                    shot = enemy;
                    break;
                default:
                    Debug.LogError(Data.Name + ": " + e.Mode + " is not run by the barrage scripts");
                    return;
            }
            shot.GamePosition = origin;
            shot.Direction = direction;
            shot.Velocity = e.Speed;
            // Sprite, Region and Life replace the object's defaults only when given.
            if (e.Sprite != null)
            {
                shot.TxtureObject = SpriteManager.Instance.GetSprite(e.Sprite);
            }
            if (e.Region > 0)
            {
                shot.Region = e.Region;
            }
            if (e.Life > 0)
            {
                shot.LifeTime = e.Life;
            }
            // Started last, once every field is set.
            shot.MyStart();
        }
    }
}
