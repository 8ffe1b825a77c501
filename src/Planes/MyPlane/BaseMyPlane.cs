using System.Collections.Generic;
using UnityEngine;

namespace Shooting.Planes.MyPlane
{
    /// <summary>
    /// The player's plane. The arrows move it at HighSpeed, or at LowSpeed while Slow is held; Shoot
    /// fires while held, a press of Bomb bombs. With C held and the autopilot allowed, the autopilot
    /// flies it. For 180 ticks after it (re)appears or bombs it cannot be hit. A hit gives it 8
    /// ticks in which a bomb still saves it; then it loses a life, and with none left the game
    /// pauses and the game-over menu opens.
    /// </summary>
    public class BaseMyPlane : BaseObject
    {
        public const int InvincibleTime = 180;
        public const int DeathBombTime = 8;
        public const long LifeUpScore = 10000000;

        public string Name;
        public string WeaponType;
        public float HighSpeed = 5f;
        public float LowSpeed = 2f;
        public int MaxLife = 8;
        public int MaxSpell = 8;
        public int Life;
        public int Spell;
        /// <summary>0 to 400; each 100 is a drone.</summary>
        public int Power;
        public long Score;
        public long HiScore;
        public int Graze;
        /// <summary>Lives lost this run.</summary>
        public int MissTimes;
        /// <summary>Blue points collected; reaching NextBluePoint gives a life.</summary>
        public int BluePoint;
        public int NextBluePoint;
        /// <summary>Green points collected; reaching NextGreenPoint gives a bomb.</summary>
        public int GreenPoint;
        public int NextGreenPoint;
        /// <summary>What a blue point is worth when taken at the top of the field.</summary>
        public int HighItemScore = 10000;
        /// <summary>Ticks the autopilot has flown this run.</summary>
        public int RepAITime;
        /// <summary>The autopilot flew on the last tick.</summary>
        public bool lastC;
        public bool SpellEnabled = true;
        public List<BaseSubPlane> SubPlaneList = new List<BaseSubPlane>();
        /// <summary>Prefab of the main shot (a BaseMyBullet).</summary>
        public GameObject MyBul;
        /// <summary>Prefab of the bomb.</summary>
        public GameObject MySpell;

        public bool SlowMove { get; private set; }
        public bool ShootEnabled { get; private set; } = true;
        public int PowerLevel
        {
            get { return Mathf.Clamp(Power / 100, 0, 4); }
        }

        private int MissTime;
        /// <summary>Time when it last (re)appeared or bombed; InvincibleTime counts from there.</summary>
        private int SafeFrom;
        private bool LastBomb;
        private int LifeUpCount;
        private int BlueLevel;
        private int GreenLevel;

        /// <summary>A new run: lives, bombs, score and counters from the start, at the start point.</summary>
        public void ParaInit()
        {
            Life = 2;
            Spell = 3;
            Score = 0;
            Graze = 0;
            MissTimes = 0;
            BluePoint = 0;
            GreenPoint = 0;
            NextBluePoint = PointLevel(0);
            NextGreenPoint = PointLevel(0);
            SetGBLevel();
            SetLifeUpCountByScore();
            RepAITime = 0;
            GamePosition = new Vector2(0, BoundRect.yMax - 48);
        }

        /// <summary>A continue: lives and bombs from the start, score and graze from zero.</summary>
        public void RetryClear()
        {
            Life = 2;
            Spell = 3;
            Score = 0;
            Graze = 0;
            SetLifeUpCountByScore();
            MissTime = 0;
            Refresh();
            SafeFrom = Time;
        }

        public override void Init()
        {
            base.Init();
            foreach (BaseSubPlane sub in SubPlaneList)
            {
                sub.GamePosition = GamePosition;
                sub.Init();
                sub.SetBinding(this, true);
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();
            KeyData k = GlobalDataPackage.KClass;
            lastC = k.Key_C && GlobalDataPackage.CtrlMode == AICtrlMode.PressCBerilCtrl && StageData.AI != null;
            SlowMove = k.Key_Shift;
            Vector2 step;
            if (lastC)
            {
                step = StageData.AI.Steer(this);
                RepAITime++;
            }
            else
            {
                step = new Vector2((k.ArrowRight ? 1 : 0) - (k.ArrowLeft ? 1 : 0), (k.ArrowDown ? 1 : 0) - (k.ArrowUp ? 1 : 0));
                if (step.magnitude > 0)
                {
                    step = step * ((SlowMove ? LowSpeed : HighSpeed) / step.magnitude);
                }
            }
            Move(step);

            bool bomb = k.Key_X && !LastBomb;
            LastBomb = k.Key_X;
            if (bomb && SpellEnabled && Spell > 0)
            {
                Spell--;
                MissTime = 0;
                SafeFrom = Time;
                SpellShoot();
            }
            else if (MissTime > 0 && --MissTime == 0)
            {
                Miss();
            }
            ShootEnabled = MissTime == 0 && Story == null;
            HitEnabled = MissTime == 0 && Time - SafeFrom > InvincibleTime;
            if (k.Key_Z && ShootEnabled)
            {
                Shoot();
            }
            SubPlaneCtrl();
        }

        /// <summary>Moves by step, kept inside the field.</summary>
        public void Move(Vector2 step)
        {
            Vector2 p = GamePosition + step;
            Vx = Mathf.Clamp(p.x, BoundRect.xMin + 8, BoundRect.xMax - 8) - GamePosition.x;
            GamePosition = new Vector2(Mathf.Clamp(p.x, BoundRect.xMin + 8, BoundRect.xMax - 8), Mathf.Clamp(p.y, BoundRect.yMin + 16, BoundRect.yMax - 16));
        }

        public override bool OutBoundary()
        {
            return false;
        }

        /// <summary>Hit by an enemy: the plane dies unless it bombs within DeathBombTime ticks.</summary>
        public void PreMiss()
        {
            if (MissTime == 0)
            {
                MissTime = DeathBombTime;
            }
        }

        public virtual void Miss()
        {
            Life--;
            MissTimes++;
            GiveEndEffect();
            if (Life < 0)
            {
                StageData.GamePause(true);
                Instantiate(ObjectManager.Instance.GameOverMenu);
                return;
            }
            GamePosition = new Vector2(0, BoundRect.yMax - 48);
            Refresh();
            SafeFrom = Time;
        }

        /// <summary>Back in play after a miss or a continue: unhittable for a while, bombs allowed.</summary>
        public virtual void Refresh()
        {
            Time = 0;
            SpellEnabled = true;
        }

        public virtual void SubPlaneCtrl()
        {
        }

        public virtual void SpellShoot()
        {
        }

        public virtual void GiveGrazeEffect()
        {
        }

        public void GetItem(Item item)
        {
            switch (item.Type)
            {
                case ItemType.RedPoint:
                    Power = Mathf.Min(Power + 5, 400);
                    AddScore(10);
                    break;
                case ItemType.RedPointBig:
                    Power = Mathf.Min(Power + 50, 400);
                    AddScore(10);
                    break;
                case ItemType.BluePoint:
                    // Worth HighItemScore in the top quarter of the field, less further down.
                    float depth = (item.GamePosition.y - BoundRect.yMin) / BoundRect.height;
                    AddScore(depth < 0.25f ? HighItemScore : (long)(HighItemScore * (1.2f - depth)));
                    if (++BluePoint >= NextBluePoint)
                    {
                        NextBluePoint = PointLevel(++BlueLevel);
                        LifeUp();
                    }
                    break;
                case ItemType.GreenPoint:
                    AddScore(10);
                    if (++GreenPoint >= NextGreenPoint)
                    {
                        NextGreenPoint = PointLevel(++GreenLevel);
                        Spell = Mathf.Min(Spell + 1, MaxSpell);
                    }
                    break;
                case ItemType.Gold:
                    AddScore(5000);
                    break;
                case ItemType.GoldSmall:
                    AddScore(500);
                    break;
                case ItemType.Exp:
                    MyPlane_Beril beril = this as MyPlane_Beril;
                    if (beril != null)
                    {
                        beril.Exp += 100;
                    }
                    break;
                case ItemType.LifeItem:
                    LifeUp();
                    break;
                case ItemType.SpellItem:
                    Spell = Mathf.Min(Spell + 1, MaxSpell);
                    break;
            }
        }

        /// <summary>Adds to the score; each LifeUpScore reached gives a life.</summary>
        public void AddScore(long points)
        {
            Score += points;
            if (Score > HiScore)
            {
                HiScore = Score;
            }
            while (Score >= (LifeUpCount + 1) * LifeUpScore)
            {
                LifeUpCount++;
                LifeUp();
            }
        }

        /// <summary>Counts the score's lives as given, for a score set from outside.</summary>
        public void SetLifeUpCountByScore()
        {
            LifeUpCount = (int)(Score / LifeUpScore);
        }

        /// <summary>Finds how many blue and green thresholds lie behind NextBluePoint and NextGreenPoint.</summary>
        public void SetGBLevel()
        {
            for (BlueLevel = 0; PointLevel(BlueLevel) < NextBluePoint; BlueLevel++) { }
            for (GreenLevel = 0; PointLevel(GreenLevel) < NextGreenPoint; GreenLevel++) { }
        }

        /// <summary>The points needed for the level-th blue or green reward: 50, 150, 300, 500, ...</summary>
        private static int PointLevel(int level)
        {
            return 25 * (level + 1) * (level + 2);
        }

        private void LifeUp()
        {
            Life = Mathf.Min(Life + 1, MaxLife);
        }

        /// <summary>Removes the plane and its drones. The game passes -1.</summary>
        public void Dispose(int index)
        {
            foreach (BaseSubPlane sub in SubPlaneList)
            {
                Destroy(sub.gameObject);
            }
            Destroy(gameObject);
        }
    }
}
