/*
 * Scripts a two-life boss. Ctrl2 opens the spell with dialogue, back fire and warp effects, then
 * bobs while launching barrage file 01. Ctrl1 plays a second dialogue and launches file 02.
 * GiveEndEffect clears bullets and turns those effects off. It then sends the boss to a point 400
 * beyond BoundRect.yMin, while a closing dialogue carries StoryActionEndStage to end the stage.
 */
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using UnityEngine;

namespace Shooting
{
    internal class BossChinchillaA5 : BossChinchilla
    {
        public override void Init()
        {
            base.Init();
            Life = 2;
            SpellcardHP = 0;
        }

        protected override void Ctrl2()
        {
            if (!OnSpell) OnSpell = true;
            Armon = 0;
            if (Time == 1) DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
            else if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("A5_1.sry");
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
            // Time 181 to 300 gives 120 values, and a spawn needs TimeMain % 120 == 5. TimeMain
            // 125 or 245 would match.
            if (Time > 180 && Time <= 300 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-5\\01.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, true, false);
            }
        }

        protected override void Ctrl1()
        {
            Armon = 0;
            if (Time == 1) DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
            else if (Time == 60)
            {
                ObjectManager.Instance.Generate_Story("A5_2.sry");
                Time++;
            }
            else if (Time > 200)
                MoveUpDown(120);
            // Ctrl1 uses Time 81 to 200, which starts sooner than Ctrl2's window, in step with its
            // dialogue at Time 60 instead of 149.
            if (Time > 80 && Time <= 200 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-5\\02.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, false, false);
            }
        }

        public override void GiveEndEffect()
        {
            ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
            BackFire.SetActive(false);
            WarpController.WarpEnabled = false;
            LifeTime = Time + 150;
            Region = 0;
            // The target is relative to the bounds rather than a fixed y. It keeps the current x
            // and moves y to BoundRect.yMin minus 400.
            DestPoint = new Vector2(gamePosition.x, BoundRect.yMin - 400f);
            Velocity = 8;
            ObjectManager.Instance.Generate_Story("A5_3.sry").gameObject.AddComponent<StoryActionEndStage>();
        }
    }
}
