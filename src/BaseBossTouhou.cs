/*
 * Drives a boss through numbered life phases. Each frame, Ctrl runs the base update, advances
 * TimeTotal, shoots and picks a sprite from a row-and-column grid. It then leaves a faded
 * afterimage when the boss was hit, calls the phase hook that matches Life, and checks whether the
 * current stage has ended. Subclasses fill in the Ctrl1 to Ctrl10 hooks and steer the boss with
 * the movement helpers, which only change DestPoint and Velocity. When Life reaches 0 the end
 * effect starts, and 150 frames later OutBoundary turns true and Boss is cleared.
 */
using UnityEngine;

using Barrage;
namespace Shooting
{
    /// <summary>
    /// Each phase uses one health bar split into two stages. The non-spell stage runs from MaxHP
    /// down to SpellcardHP, then the spell stage runs from SpellcardHP down to 0, and each stage is
    /// also capped by SpellTime.
    /// </summary>
    public class BaseBossTouhou : BaseBoss
    {
        /// <summary>
        /// Sprite grid indexed [row, column]; TextureCtrl reads row IndexY and column (int)IndexX,
        /// and only columns 0 to 3 are read.
        /// </summary>
        [SerializeField]
        protected Sprite[,] TxtureObjects;
        /// <summary>
        /// A float, so an animation can advance a fraction of a column per frame; the (int) cast in
        /// TextureCtrl picks the column that is shown.
        /// </summary>
        [SerializeField]
        protected float IndexX;
        /// <summary>
        /// Row 0 while idle, 1 while moving sideways, 2 during an action.
        /// </summary>
        [SerializeField]
        protected int IndexY;

        /// <summary>
        /// Frames left of the action row; TextureCtrl counts it down and Ctrl zeroes it when a
        /// spell stage ends.
        /// </summary>
        public int OnAction;

        /// <summary>
        /// HealthPoint at the end of the previous Ctrl, kept to spot damage taken in the current
        /// frame.
        /// </summary>
        [SerializeField]
        protected float LastHP;


        public override void Init()
        {
            base.Init();
            // Registers this instance as Boss, which RandomMove and Ctrl read.
            Boss = this;
            AngleWithDirection = false;
            Angle = Mathf.PI / 2;
            ImageTransition = 4;
            OnMovePoint = true;
            HiRes = true;
        }

        public void MoveUpDown()
        {
            MoveUpDown(80);
        }
        /// <summary>
        /// Bobs the boss, but only once it has nearly stopped (Velocity below 0.01). On a frame
        /// where Time is a multiple of circle, DestPoint.y rises by 10; at half a cycle it drops by
        /// 10, each move at speed 0.5. With circle 120 the steps fall on Time 0, 60, 120 and so on.
        /// A step whose frame arrives while the boss is still moving is skipped.
        /// </summary>
        public void MoveUpDown(int circle)
        {
            if(Velocity < 0.01f)
            {
                if(Time % circle == 0)
                {
                    float destY = DestPoint.y;
                    destY += 10;
                    Velocity = 0.5f;
                    DestPoint = new Vector2(DestPoint.x, destY);
                }
                else if(Time % circle == circle / 2)
                {
                    float destY = DestPoint.y;
                    destY -= 10;
                    Velocity = 0.5f;
                    DestPoint = new Vector2(DestPoint.x, destY);
                }
            }
        }

        /// <summary>
        /// Every T frames, picks a destination in a fixed band: x at least 100 in from 0 and from
        /// BoundRect.width, y between 70 and 200.
        /// </summary>
        public void RandomMove(int T ,float velocity)
        {
            if(Time % T == 0)
            {
                DestPoint = new Vector2(Ran.Next(100f, BoundRect.width - 100f), Ran.Next(70f, 200f));
                Velocity = velocity;
            }
        }
        /// <summary>
        /// Same timing, but x and y are drawn from RangeRect.
        /// </summary>
        public void RandomMove(int T , float velocity , Rect RangeRect)
        {
            if (Time % T == 0)
            {
                DestPoint = new Vector2(Ran.Next(RangeRect.xMin, RangeRect.xMax), Ran.Next(RangeRect.yMin, RangeRect.yMax));
                Velocity = velocity;
            }
        }
        public void RandomMove(int T , int Dist , float Velocity , Rect RangeRect)
        {
            RandomMove(0, T, Dist, Velocity, RangeRect);
        }
        /// <summary>
        /// Every T frames, counted from Offset, looks for a point at distance Dist from the current
        /// position that lies strictly inside RangeRect, trying up to 300 random angles. Every
        /// in-range candidate is written to DestPoint. During the first 100 tries the search only
        /// stops on a point on the player's side of the boss; after that, the first in-range point
        /// ends it. If no try lands in range, DestPoint and Velocity keep their old values.
        /// </summary>
        public void RandomMove(int Offset, int T, int Dist, float Velocity, Rect RangeRect)
        {
            if ((Time - Offset) % T == 0)
            {
                int maxTimes = 300;
                for(int i = 0 ; i < maxTimes; i++)
                {
                    // Ran.Next(360f) gives degrees, converted here to radians; sine moves x and
                    // cosine moves y.
                    float phi = (Ran.Next(360f) * Mathf.PI) / 180;
                    float Xrnd = GamePosition.x + Dist * Mathf.Sin(phi);
                    float Yrnd = GamePosition.y + Dist * Mathf.Cos(phi);
                    if (Xrnd > RangeRect.xMin && Xrnd < RangeRect.xMax && Yrnd > RangeRect.yMin && Yrnd < RangeRect.yMax)
                    {
                        DestPoint = new Vector2(Xrnd, Yrnd);
                        this.Velocity = Velocity;
                        if (i < maxTimes/3)
                        {
                            // Same side means the player and the candidate are both left of the
                            // boss, or both at or right of it.
                            if(
                                (MyPlane.GamePosition.x < Boss.GamePosition.x && Xrnd < Boss.GamePosition.x) || 
                                (MyPlane.GamePosition.x >= Boss.GamePosition.x && Xrnd >= Boss.GamePosition.x)
                            )
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    // At try 200 the radius shrinks to 90 percent with integer math, for example
                    // 50 to 45 or 7 to 6, so the remaining tries search a smaller circle.
                    if (i == maxTimes * 2/3)
                    {
                        Dist = Dist * 9 / 10;
                    }
                }
            }
        }
        /// <summary>
        /// Every T frames, sends the boss across the middle. From left of center minus 50 it
        /// targets right of center plus 50, and the reverse. From within 50 of center it heads to
        /// the player's side. Targets keep 110 in from x 0 and from BoundRect.width, with y between
        /// yMin + 100 and yMin + 150.
        /// </summary>
        public void RandomMove1(int T, float velocity)
        {
            if (Time % T == 0)
            {
                if (GamePosition.x < BoundRect.center.x - 50f)
                {
                    DestPoint = new Vector2(Ran.Next(BoundRect.center.x + 50f, BoundRect.width - 110f), Ran.Next(BoundRect.yMin + 100f, BoundRect.yMin + 150f));
                }
                else if (GamePosition.x > BoundRect.center.x + 50f)
                {
                    DestPoint = new Vector2(Ran.Next(110f, BoundRect.center.x - 50f), Ran.Next(BoundRect.yMin + 100f, BoundRect.yMin + 150f));
                }
                else
                {
                    if (MyPlane.GamePosition.x < BoundRect.center.x)
                    {
                        DestPoint = new Vector2(Ran.Next(110f, BoundRect.center.x - 50f), Ran.Next(BoundRect.yMin + 100f, BoundRect.yMin + 150f));
                    }
                    else
                    {
                        DestPoint = new Vector2(Ran.Next(BoundRect.center.x + 50f, BoundRect.width - 110f), Ran.Next(BoundRect.yMin + 100f, BoundRect.yMin + 150f));
                    }
                }
                Velocity = velocity;
            }
        }


        /// <summary>
        /// Picks this frame's sprite. Priority goes to an action animation, then leftward speed,
        /// then rightward speed, and otherwise the idle row.
        /// </summary>
        protected virtual void TextureCtrl()
        {
            // Packs row and facing into one signed int (negative when not mirrored), so a change
            // in either resets the column at the end.
            int lastMirrored = Mirrored ? IndexY : -IndexY;
            // The action row advances one eighth of a column per frame, so each column lasts 8
            // frames; for example, OnAction 24 spans three columns.
            if (OnAction > 0)
            {
                IndexY = 2;
                IndexX += 0.125f;
                OnAction--;
            }
            else if (Vx < -0.05f)
            {
                // Horizontal speed within 0.05 either way counts as idle.
                Mirrored = true;
                IndexY = 1;
                // Above speed 1 the column moves forward one eighth per frame. Between 0.5 and 1
                // it holds column 1, and below that column 0.
                if (Vx < -1f)
                {
                    if (IndexX < 4)
                    {
                        IndexX += 0.125f;
                    }
                    else
                    {
                        // With an integer Time, (Time % 16) / 8 is 0 or 1, so this alternates
                        // columns 2 and 3 every 8 frames.
                        IndexX = 2 + (Time % 16) / 8;
                    }
                }
                else if (Vx < -0.5f)
                {
                    IndexX = 1;
                }
                else
                {
                    IndexX = 0;
                }
            }
            else if (Vx > 0.05f)
            {
                // Mirror image of the left branch, facing unmirrored.
                Mirrored = false;
                IndexY = 1;
                if (Vx > 1f)
                {
                    if (IndexX < 4)
                    {
                        IndexX += 0.125f;
                    }
                    else
                    {
                        IndexX = 2 + (Time % 16) / 8;
                    }
                }
                else if (Vx > 0.5f)
                {
                    IndexX = 1;
                }
                else
                {
                    IndexX = 0;
                }
            }
            else
            {
                IndexY = 0;
                // (TimeMain % 32) / 8 stays below 4, so the idle loop stays within the four
                // columns.
                IndexX = (TimeMain % 32) / 8;
            }
            int nowMirrored = Mirrored ? IndexY : -IndexY;
            // A change of row or facing restarts at column 0; for example, moving left gives +1
            // and moving right gives -1.
            if(lastMirrored != nowMirrored)
            {
                IndexX = 0f;
            }
            // Clamps to column 3 and stores that back, since only columns 0 to 3 are read.
            if (IndexX > 3)
                IndexX = 3;
            TxtureObject = TxtureObjects[IndexY, (int)IndexX];
        }

        /// <summary>
        /// Order matters: the phase hook runs before the stage checks, so within one frame it sees
        /// the Life value from before any phase change.
        /// </summary>
        public override void Ctrl()
        {
            base.Ctrl();
            // Music relocation is skipped during a story, within the first 300 frames of
            // TimeTotal, and once Life has run out.
            if((Boss.Enabled) && (Story == null) && TimeTotal > 300 && Life > 0)
            {
                BGMRelocate();
            }
            this.TimeTotal++;
            Shoot();
            TextureCtrl();

            // Once past LifeTime, the boss drops its Boss reference.
            if(OutBoundary())
            {
                Boss = null;
            }

            // Afterimage while taking damage: on every third frame where HP differs from the
            // previous frame, a one-frame copy of the current sprite appears at transparency 150
            // with the same orientation.
            if (Time % 3 == 0 && LastHP != HealthPoint && HealthPoint > 0)
            {
                var effect = ObjectManager.Instance.Generate_BaseEffect(GamePosition, null, 0f, Direction, true);
                effect.TxtureObject = TxtureObject;
                effect.AngleWithDirection = AngleWithDirection;
                effect.Angle = Angle;
                effect.Transparent = 150f;
                effect.LifeTime = 1;
                effect.Mirrored = Mirrored;
                effect.HiRes = HiRes;
                effect.MyStart();
            }
            // Set after the check, so the next frame compares against this frame's HP.
            LastHP = HealthPoint;
            // Life selects the phase hook; Life 0 and the -1 set after defeat run none.
            switch (Life)
            {
                case 10:
                    Ctrl10();
                    break;

                case 9:
                    Ctrl9();
                    break;

                case 8:
                    Ctrl8();
                    break;

                case 7:
                    Ctrl7();
                    break;

                case 6:
                    Ctrl6();
                    break;


                case 5:
                    Ctrl5();
                    break;

                case 4:
                    Ctrl4();
                    break;

                case 3:
                    Ctrl3();
                    break;

                case 2:
                    Ctrl2();
                    break;

                case 1:
                    Ctrl1();
                    break;
                case 0:
                    //何もしない
                    break;

                default:
                    break;
            }

            if (!OnSpell)
            {
                // The non-spell stage ends when damage takes HP below SpellcardHP or on timeout.
                // HP is then set to SpellcardHP, so the spell stage starts from that value, and
                // Time restarts.
                if (HealthPoint < SpellcardHP || Time > SpellTime)
                {
                    // The sound plays only when damage ended the stage, not on timeout.
                    if (Time <= SpellTime)
                    {
                        SoundManager.Instance.SoundPlay("se_tan00.wav");
                    }
                    HealthPoint = SpellcardHP;
                    Time = 0;
                    OnSpell = true;
                }
            }
            else
            {
                // The spell stage ends at zero HP or on timeout, costing one Life. Example: when
                // Life 3 ends, Life becomes 2, HP refills to MaxHP and the next Ctrl calls Ctrl2.
                if (HealthPoint <= 0f || Time > SpellTime)
                {
                    Life--;
                    OnAction = 0;
                    // Items drop only when HP was emptied, not on timeout.
                    if (HealthPoint <= 0f && Life >= -1)
                    {
                        //「撃破」時ボーナス
                        GiveItems();
                    }
                    if (Life <= 0)
                    {
                        // Only the step to exactly 0 runs the end sequence; setting Life to -1
                        // keeps it from running again on later frames.
                        if (Life == 0)
                        {
                            // Drifts slowly to a random spot within 30 units sideways and 30 to 50
                            // units further along y.
                            DestPoint = new Vector2(Ran.Next((int)GamePosition.x - 30f, (int)GamePosition.x + 30f), Ran.Next((int)GamePosition.y + 30f, (int)GamePosition.y + 50f));
                            Velocity = 0.5f;
                            GiveEndEffect();
                            HealthPoint = 0f;
                            Life = -1;
                        }
                    }
                    else
                    {
                        // Otherwise the next phase starts: bullets are cleared, HP refilled, Time
                        // reset and the non-spell stage resumed, with the boss sent to x 0, y yMin
                        // + 100 at speed 4.
                        ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                        SoundManager.Instance.SoundPlay("se_tan00.wav");
                        HealthPoint = MaxHP;
                        Time = 0;
                        OnSpell = false;
                        DestPoint = new Vector2(0, BoundRect.yMin + 100);
                        Velocity = 4f;
                    }
                }
            }
        }
        /// <summary>
        /// GiveEndEffect sets LifeTime, so this turns true 150 frames after defeat; for example,
        /// defeat at Time 400 gives LifeTime 550, and it returns true from Time 551.
        /// </summary>
        public override bool OutBoundary()
        {
            if (Time > LifeTime)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears bullets, turns off the warp, resets its color to white, schedules removal through
        /// LifeTime and sets Region to 0.
        /// </summary>
        public override void GiveEndEffect()
        {
            ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
            WarpController.WarpEnabled = false;
            WarpController.WarpColor = new Color(1, 1, 1);
            LifeTime = Time + 150;
            Region = 0;
        }
        /// <summary>
        /// Drops 30 gold items, each offset from the boss by -59 to 60 on both axes.
        /// </summary>
        public override void GiveItems()
        {
            for(int i = 0; i < 30; i++)
            {
                Vector2 Pos = new Vector2(GamePosition.x + Ran.Next(-59f, 60f), GamePosition.y + Ran.Next(-59f, 60f));
                ObjectManager.Instance.Generate_Item(Pos, ItemType.Gold);
            }
        }

        /// <summary>
        /// One phase hook per Life value from 1 to 10, empty here, so a boss overrides only the
        /// phases it uses.
        /// </summary>
        protected virtual void Ctrl1() { }
        protected virtual void Ctrl2() { }
        protected virtual void Ctrl3() { }
        protected virtual void Ctrl4() { }
        protected virtual void Ctrl5() { }
        protected virtual void Ctrl6() { }
        protected virtual void Ctrl7() { }
        protected virtual void Ctrl8() { }
        protected virtual void Ctrl9() { }
        protected virtual void Ctrl10() { }
        /// <summary>
        /// Called from Ctrl while the fight is under way; empty by default.
        /// </summary>
        protected virtual void BGMRelocate() { }
    }
}
