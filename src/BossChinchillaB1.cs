/*
 * Scripts a one-life boss spell. The boss starts at (130, -50) as converted by
 * PointConvert2Vector2, with SpellTime 2850 (47 * 60 + 30). At Time 149 it plays dialogue and sets
 * its destination. At 151 it turns on the back fire and warp effects, after 200 it bobs, and it
 * spawns barrage B-1 file 01 inside a Time window.
 */
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using UnityEngine;

namespace Shooting
{
    internal class BossChinchillaB1 : BossChinchilla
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
                ObjectManager.Instance.Generate_Story("B1.sry");
                DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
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
            // Time 181 to 282 spans 102 values, the same as the modulus. TimeMain 157 (102 + 55)
            // is one value that matches.
            if (Time > 180 && Time <= 282 && TimeMain % 102 == 55)
            {
                var addString = "UserBarrage\\B\\B-1\\01.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, true, false);
            }
        }
    }
}
