/*
 * Same schedule as B7, but with the B-8 barrage and a SpellTime of 2850. GiveEndEffect branches on
 * the player's lives. With fewer than 4, it clears bullets, switches off the effects, sets Region
 * to 0 and sends the boss to y = -640 while the B8_2 story plays with a stage-ending action
 * attached. Otherwise it uses the shared defeat flow.
 */
namespace Shooting
{
    //チンチラ本体

    class BossChinchillaB8 : BossChinchilla
    {
        public BossChinchillaB8()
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
            if (!OnSpell)
            {
                OnSpell = true;
                SpellTime = 2850;
            }
            Armon = 0f;
            if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("B8.sry");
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
                if (TimeMain % 102 == 55)
                {
                    string filename = "UserBarrage\\B\\B-8\\01.brg";
                    CS_Data cs = StageData.LoadCS(filename);
                    ObjectManager.Instance.Generate_CSController(cs, GamePosition, true);
                }
            }
        }

        public override void GiveEndEffect()
        {
            if (MyPlane.Life < 4)
            {
                ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
                BackFire.SetActive(false);
                WarpController.WarpEnabled = false;
                // The boss now expires 150 ticks from here. base.GiveEndEffect is not called on
                // this path, so BossChinchilla's history update and game-set menu do not run.
                LifeTime = Time + 150;
                Region = 0;
                DestPoint = new UnityEngine.Vector2(GamePosition.x, -640);
                Velocity = 8;
                UnityEngine.Component end = ObjectManager.Instance.Generate_Story("B8_2.sry");
                end.gameObject.AddComponent<Shooting.Planes.Story.StoryActionEndStage>();
            }
            else
            {
                base.GiveEndEffect();
            }
        }
    }
}
