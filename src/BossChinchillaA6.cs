/*
 * Scripts a three-life boss in phases Ctrl3, Ctrl2 and Ctrl1, each stepping on Time. Ctrl3 starts
 * the spell and plays the first dialogue at Time 149. At 151 it turns on the back fire and warp
 * effects. The later phases play their dialogues at Time 60. All three phases bob with MoveUpDown
 * after Time 200 and spawn their own barrage file, 01 to 03, on steps where TimeMain % 120 is 5.
 * GiveEndEffect is not overridden, so the base class's version handles the end.
 */
using Shooting.Planes.CS;

namespace Shooting
{
    internal class BossChinchillaA6 : BossChinchilla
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
            if (Time == 1) DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
            else if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("A6_1.sry");
                Time++;
            }
            else if (Time == 151)
            {
                BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                // Color is written fully qualified because this file imports only
                // Shooting.Planes.CS.
                WarpController.WarpColor = new UnityEngine.Color(0.94f, 0.94f, 0.5f);
            }
            else if (Time > 200)
                MoveUpDown(120);
            // The window is Time 181 to 300, and a spawn needs TimeMain % 120 == 5, for example
            // TimeMain 185.
            if (Time > 180 && Time <= 300 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-6\\01.brg";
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
                ObjectManager.Instance.Generate_Story("A6_2.sry");
                Time++;
            }
            else if (Time > 200)
                MoveUpDown(120);
            // Ctrl2 and Ctrl1 share the window Time 81 to 200 and differ only in their dialogue
            // and barrage file.
            if (Time > 80 && Time <= 200 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-6\\02.brg";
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
                ObjectManager.Instance.Generate_Story("A6_3.sry");
                Time++;
            }
            else if (Time > 200)
                MoveUpDown(120);
            if (Time > 80 && Time <= 200 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-6\\03.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, false, false);
            }
        }
    }
}
