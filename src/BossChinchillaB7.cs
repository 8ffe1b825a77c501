/*
 * Chinchilla variant for B7. Ctrl1 runs a fixed tick schedule: the story at 149, effects at 151,
 * bobbing after 200, and a barrage file loaded inside the 181–282 window. Meanwhile it watches
 * whether the player's y ever drops more than 10 below the boss's y. Ctrl awards the B7
 * achievement 60 ticks before LifeTime if that never happened, the player has more than 3 lives
 * and this is not a replay.
 */
namespace Shooting
{
    //チンチラ本体

    class BossChinchillaB7 : BossChinchilla
    {
        /// <summary>
        /// Latches to true once the player's y is less than the boss's y minus 10. Nothing in this
        /// class resets it.
        /// </summary>
        private bool HeightFlag;
        public BossChinchillaB7()
            : base()
        {

        }

        public override void Init()
        {
            base.Init();
            GamePosition = PointConvert2Vector2(130, -50);
            Life = 1;
            SpellcardHP = 0;
        }

        protected override void Ctrl1()
        {
            if (MyPlane.GamePosition.y < base.GamePosition.y - 10)
            {
                HeightFlag = true;
            }
            if (!OnSpell)
            {
                // OnSpell works as a one-shot latch, so SpellTime is set to 1950 only on the first
                // call.
                OnSpell = true;
                SpellTime = 1950;
            }
            Armon = 0f;
            if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("B7.sry");
                DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130);
                Time++;
            }
            else if (Time == 151)
            {
                BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new UnityEngine.Color(0.94f, 0.94f, 0.5f);
            }
            else if (Time > 200)
            {
                MoveUpDown(120);
            }

            if (180 < Time && Time <= 282)
            {
                // The window covers 102 values of Time, the same as the modulus, so the barrage
                // fires once if TimeMain advances in step with Time.
                if (TimeMain % 102 == 55)
                {
                    string filename = "UserBarrage\\B\\B-7\\01.brg";
                    CS_Data cs = StageData.LoadCS(filename);
                    ObjectManager.Instance.Generate_CSController(cs, GamePosition, true);
                }
            }
        }

        public override void Ctrl()
        {
            base.Ctrl();
            if (Time == LifeTime - 60 && !HeightFlag && MyPlane.Life > 3 && !StageData.OnReplay)
            {
                SteamStatsAndAchievements.Instance.SetAchievement(BXM_Achi.BXM_B7);
            }
        }
    }
}
