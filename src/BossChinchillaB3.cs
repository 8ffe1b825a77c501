/*
 * Scripts a one-life boss spell shaped like the other B bosses, plus an achievement check. Each
 * Ctrl1 call compares the player's y with the boss's y. After the base logic, Ctrl awards the
 * achievement 60 steps before LifeTime if that comparison never tripped, the player has more than
 * 2 lives, and this is not a replay.
 */
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using UnityEngine;

namespace Shooting
{
    internal class BossChinchillaB3 : BossChinchilla
    {
        /// <summary>
        /// Becomes true once the player's y falls more than 10 under the boss's y. Nothing here
        /// clears it.
        /// </summary>
        private bool HeightFlag;

        public override void Init()
        {
            base.Init();
            GamePosition = PointConvert2Vector2(130, -50);
            Life = 1;
            SpellcardHP = 0;
        }
        protected override void Ctrl1()
        {
            // This runs before every other step, so each Ctrl1 call samples the positions,
            // including the intro steps.
            if (MyPlane.GamePosition.y < GamePosition.y - 10)
                HeightFlag = true;
            if (!OnSpell)
            {
                OnSpell = true;
                SpellTime = 47 * 60 + 30;
            }
            Armon = 0;
            if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("B3.sry");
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
            if (Time > 180 && Time <= 282 && TimeMain % 102 == 55)
            {
                var addString = "UserBarrage\\B\\B-3\\01.brg";
                var cs = StageData.LoadCS(addString);
                ObjectManager.Instance.Generate_CSController(cs, GamePosition, true, false);
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();
            // The equality with LifeTime - 60 limits the award to a single step.
            if (Time == LifeTime - 60 && !HeightFlag && MyPlane.Life > 2 && !StageData.OnReplay)
                SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_B3);
        }
    }
}
