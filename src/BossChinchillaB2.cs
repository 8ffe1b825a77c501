/*
 * Scripts a one-life boss spell shaped like the other B bosses, except that it wanders with
 * RandomMove after Time 300 instead of bobbing. GiveEndEffect picks the ending by the player's
 * lives. Below 4 lives, the boss clears bullets, drops its effects, heads to y -640 and chains a
 * closing dialogue that ends the stage. Otherwise the base end effect runs.
 */
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using UnityEngine;

namespace Shooting
{
    internal class BossChinchillaB2 : BossChinchilla
    {
        public override void Init()
        {
            base.Init();
            GamePosition = PointConvert2Vector2(130, -50);
            Life = 1;
            SpellcardHP = 0;
        }
        protected override void Ctrl1()
        {
            if (!OnSpell)
            {
                OnSpell = true;
                SpellTime = 47 * 60 + 30;
            }
            Armon = 0;
            if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("B2.sry");
                DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
                Time++;
            }
            else if (Time == 151)
            {
                BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new Color(0.94f, 0.94f, 0.5f);
            }
            else if (Time > 300)
            {
                // RandomMove's first two arguments, 55 and 102, equal the remainder and modulus of
                // the barrage check below. The Rect spans x -100 to 100 and y -120 to -80.
                RandomMove(55, 102, 80, 3.0f, new Rect(-100.0f, -120.0f, 200.0f, 40.0f));
            }
            // A spawn occurs in Time 181 to 282 when TimeMain % 102 is 55, for example TimeMain
            // 157.
            if (Time > 180 && Time <= 282 && TimeMain % 102 == 55)
            {
                var addString = "UserBarrage\\B\\B-2\\01.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, true, false);
            }
        }
        public override void GiveEndEffect()
        {
            // For example, 3 player lives take the stage-ending branch, while 4 or more fall
            // through to base.GiveEndEffect.
            if (MyPlane.Life < 4)
            {
                ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                BackFire.SetActive(false);
                WarpController.WarpEnabled = false;
                LifeTime = Time + 150;
                Region = 0;
                DestPoint = new Vector2(GamePosition.x, -640f);
                Velocity = 8;
                ObjectManager.Instance.Generate_Story("B2_2.sry").gameObject.AddComponent<StoryActionEndStage>();
            }
            else
            {
                base.GiveEndEffect();
            }
        }
    }
}
