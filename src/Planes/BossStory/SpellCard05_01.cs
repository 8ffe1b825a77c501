/*
 * Spell card created in BossFrenio01's first phase. Init moves the boss to (0, -120), sets Armon,
 * shows the full portrait and instantiates the boss's spell background. Shoot starts two
 * difficulty-specific .mbg emitters at (0, -96) on tick 40, then keeps the boss bobbing.
 */
using System;
using UnityEngine;

namespace Shooting.Planes.BossStory
{
    public class SpellCard05_01 : BaseSpellCard
    {
        public SpellCard05_01()
            : base()
        {
        }

        public override void Init()
        {
            base.Init();
            Boss.DestPoint = new Vector2(0, -120);
            Boss.Velocity = 4;
            Boss.Armon = 0.76f;
            //全身フォト
            ObjectManager.Instance.Generate_FullPic("FaceFrenio1_no", true);

            // Instantiate creates a new scene object from Boss.SpellBackground. This class keeps
            // no reference to it.
            Instantiate(Boss.SpellBackground);
        }

        public override void Shoot()
        {
            // The cast throws InvalidCastException if Boss is not a BaseBossTouhou. Because tick
            // 40 sets Time to Boss.TimeTotal, this test is already true from then on whenever
            // TimeTotal is past 100, so bobbing does not wait for tick 100.
            if (Time > 100)
            {
                ((BaseBossTouhou)Boss).MoveUpDown(100);
            }
            // Both files come from the same difficulty folder. The default case covers any value
            // other than the four named ones.
            if (Time == 40)
            {
                string filename;
                switch (Difficulty)
                {
                    case DifficultyType.Easy:
                        filename = "UserBarrage\\St05\\FinBoss\\E\\1F.mbg";
                        break;
                    case DifficultyType.Normal:
                        filename = "UserBarrage\\St05\\FinBoss\\N\\1F.mbg";
                        break;
                    case DifficultyType.Hard:
                        filename = "UserBarrage\\St05\\FinBoss\\H\\1F.mbg";
                        break;
                    case DifficultyType.Lunatic:
                        filename = "UserBarrage\\St05\\FinBoss\\L\\1F.mbg";
                        break;
                    default:
                        filename = "UserBarrage\\St05\\FinBoss\\Ultra\\1F.mbg";
                        break;
                }
                CS_Data cs = new CS_Data(filename);

                Shooting.Planes.CS.CSEmitterController em = ObjectManager.Instance.Generate_CSController(cs, new Vector2(0, -96));
                // The first emitter's clock is set from Boss.TimeTotal before the second emitter
                // is created.
                em.Time = Boss.TimeTotal;
                switch (Difficulty)
                {
                    case DifficultyType.Easy:
                        filename = "UserBarrage\\St05\\FinBoss\\E\\1F2.mbg";
                        break;
                    case DifficultyType.Normal:
                        filename = "UserBarrage\\St05\\FinBoss\\N\\1F2.mbg";
                        break;
                    case DifficultyType.Hard:
                        filename = "UserBarrage\\St05\\FinBoss\\H\\1F2.mbg";
                        break;
                    case DifficultyType.Lunatic:
                        filename = "UserBarrage\\St05\\FinBoss\\L\\1F2.mbg";
                        break;
                    default:
                        filename = "UserBarrage\\St05\\FinBoss\\Ultra\\1F2.mbg";
                        break;
                }
                cs = new CS_Data(filename);

                em = ObjectManager.Instance.Generate_CSController(cs, new Vector2(0, -96));
                // Both emitters and the card's own Time jump to the boss's TimeTotal, which
                // keeps the pattern in step with the global clock. This Time == 40 branch
                // therefore runs only once.
                em.Time = Time = Boss.TimeTotal;
            }
        }
    }
}
