/*
 * Scripts a three-life boss as three phases, Ctrl3, Ctrl2 and Ctrl1, each driven by the step
 * counter Time. Each phase first sets the boss's destination. It then starts a dialogue script at
 * a fixed Time and bobs the boss with MoveUpDown. It also spawns its own barrage file inside a
 * Time window gated by TimeMain. Ctrl3 also switches on the back fire and warp visuals, which
 * GiveEndEffect switches off again. GiveEndEffect then sends the boss away and chains a closing
 * dialogue that ends the stage.
 */
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using UnityEngine;

namespace Shooting
{
    internal class BossChinchillaA3 : BossChinchilla
    {
        public override void Init()
        {
            base.Init();
            Life = 3;
            SpellcardHP = 0;
        }

        protected override void Ctrl3()
        {
            if (!OnSpell) OnSpell = true;
            Armon = 0;
            // At Time 1, DestPoint is set from the point (half of BoundRect.width, 130). After
            // that, only MoveUpDown moves the boss, once Time passes 200.
            if (Time == 1) DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
            else if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("A3_1.sry");
                // The extra increment moves Time from 149 to 150 inside this call, so the dialogue
                // branch cannot match again for the same counter value.
                Time++;
            }
            else if (Time == 151)
            {
                BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new Color(0.94f, 0.94f, 0.5f);
            }
            else if (Time > 200)
                MoveUpDown(120);
            // Time 181 to 300 covers 120 values. Within that window, a spawn happens on any step
            // where TimeMain % 120 is 5, for example TimeMain 245.
            if (Time > 180 && Time <= 300 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-3\\01.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, false, false);
            }
        }

        protected override void Ctrl2()
        {
            Armon = 0;
            if (Time == 1) DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
            else if (Time == 60)
            {
                ObjectManager.Instance.Generate_Story("A3_2.sry");
                Time++;
            }
            else if (Time > 200)
                MoveUpDown(120);
            // Ctrl2 and Ctrl1 use Time 91 to 210. That window is earlier than Ctrl3's, in line
            // with their dialogue starting at Time 60 rather than 149.
            if (Time > 90 && Time <= 210 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-3\\02.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, false, false);
            }
        }

        protected override void Ctrl1()
        {
            Armon = 0;
            if (Time == 1) DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
            else if (Time == 60)
            {
                ObjectManager.Instance.Generate_Story("A3_3.sry");
                Time++;
            }
            else if (Time > 200)
                MoveUpDown(120);
            if (Time > 90 && Time <= 210 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-3\\03.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, false, false);
            }
        }

        public override void GiveEndEffect()
        {
            ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
            BackFire.SetActive(false);
            WarpController.WarpEnabled = false;
            // LifeTime is placed 150 steps past the current Time. DestPoint keeps the boss's
            // current x, moves y to -640, and Velocity 8 drives the move.
            LifeTime = Time + 150;
            Region = 0;
            DestPoint = new Vector2(GamePosition.x, -640f);
            Velocity = 8;
            // StoryActionEndStage is attached to the closing dialogue's object, so the stage end
            // runs through that dialogue.
            ObjectManager.Instance.Generate_Story("A3_4.sry").gameObject.AddComponent<StoryActionEndStage>();
        }
    }
}
