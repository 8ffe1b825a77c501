/*
 * Scripts a two-life boss as phases Ctrl2 and Ctrl1, driven by Time. Ctrl2 opens the spell, plays
 * dialogue, lights the back fire and warp effects, and bobs while spawning barrage file 01. Ctrl1
 * spawns the same file but records a movement offset each time it does. That offset later feeds
 * RandomMove.
 */
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using UnityEngine;

namespace Shooting
{
    internal class BossChinchillaA4 : BossChinchilla
    {
        /// <summary>
        /// Holds Time + 180 from the most recent Ctrl1 barrage spawn, and stays 0 until the first
        /// spawn.
        /// </summary>
        private int offset = 0;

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
                ObjectManager.Instance.Generate_Story("A4_1.sry");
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
            if (Time > 180 && Time <= 300 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-4\\01.brg";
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
                ObjectManager.Instance.Generate_Story("A4_2.sry");
                Time++;
            }
            else if (Time > 300)
            {
                // From Time 301 on, the boss wanders with RandomMove, which takes offset as its
                // first argument. The Rect spans x -100 to 100 and y -140 to -50.
                RandomMove(offset, 240, 50, 3.0f, new Rect(-100.0f, -140.0f, 200.0f, 90.0f));
            }

            if (Time > 80 && Time <= 200 && TimeMain % 120 == 5)
            {
                var addString = "UserBarrage\\A\\A-4\\01.brg";
                var cs = StageData.LoadCS(addString);
                // This call passes true where Ctrl2 passes false for the same barrage file.
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, true, false);
                // For example, a spawn at Time 125 stores offset 305.
                offset = Time + 180;
            }
        }
    }
}
