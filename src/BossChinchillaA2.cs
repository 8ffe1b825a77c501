/*
 * Runs a three-phase boss: Life starts at 3, so the shared Ctrl calls Ctrl3, Ctrl2 and Ctrl1 in
 * turn. Each phase starts a story script, bobs up and down and launches its bullet pattern. On
 * defeat the boss flies off and an end-of-stage action is attached to the closing story.
 */
using Barrage;
using Shooting.Planes.BossA;
using Shooting.Planes.CS;
using Shooting.Planes.Story;
using UnityEngine;

namespace Shooting
{
    class BossChinchillaA2 : BossChinchilla
    {
        public override void Init()
        {
            base.Init();

            GamePosition = PointConvert2Vector2(130f, -50f);

            Life = 3;
            // With SpellcardHP 0, the check HealthPoint < SpellcardHP needs HP below zero, so a
            // phase that does not set OnSpell itself leaves its non-spell stage by timeout.
            SpellcardHP = 0;
        }
        /// <summary>
        /// Enters the spell stage at once by setting OnSpell, so the 2790-frame SpellTime and the
        /// zero-HP check decide when this phase ends.
        /// </summary>
        protected override void Ctrl3()
        {
            if (!OnSpell)
            {
                OnSpell = true;
                SpellTime = 2790;
            }
            Armon = 0.66f;
            //最初だけ
            if (Time == 149)
            {
                ObjectManager.Instance.Generate_Story("A2_1.sry");
                DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130f);
                Time++;//１フレーム飛ばす
            }
            else if (Time == 151)
            {
                //明転
                BackFire.SetActive(true);
                // Turns on the warp with a yellowish tint; GiveEndEffect turns it off again.
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new Color(0.94f, 0.94f, 0.5f);
            }
            //上下に移動
            else if (Time > 200)
            {
                MoveUpDown(120);
            }
            // The window covers 120 Time values and is matched against TimeMain % 120 == 5, so one
            // launcher spawns if the two counters advance together.
            if (180 < Time && Time <= 300 && TimeMain % 120 == 5)
            {
                Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Boss_ChinchillaShootA2>().MyStart();
            }
        }
        protected override void Ctrl2()
        {
            SpellTime = 1950;
            Armon = 0.25f;
            //最初だけ
            if (Time == 1 && !OnSpell)
            {
                // Time 1 with OnSpell still false limits this to the start of the phase.
                ObjectManager.Instance.Generate_Story("A2_2.sry");
                DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130f);
                Time++;//１フレーム飛ばす
            }
            //上下に移動
            else if (Time > 100)
            {
                MoveUpDown(120);
            }
            if (Time > 40 && Time <= 160 && TimeMain % 120 == 5)
            {
                Instantiate(ObjectManager.Instance.BaseObject).AddComponent<Shooting.Planes.BossA.Boss_ChinchillaShootA2_2>().MyStart();
            }
        }
        protected override void Ctrl1()
        {
            SpellTime = 1740;
            Armon = 0.44f;
            //最初だけ
            if (Time == 1 && !OnSpell)
            {
                ObjectManager.Instance.Generate_Story("A2_3.sry");
                DestPoint = PointConvert2Vector2(BoundRect.width / 2, 130f);
                Time++;//１フレーム飛ばす
            }
            //上下に移動
            else if (Time > 60)
            {
                MoveUpDown(120);
            }
            if (Time > 20 && Time <= 140 && TimeMain % 120 == 5)
            {
                // Loads a barrage script from file and fires it from the boss position.
                string filename = "UserBarrage\\A\\A-2\\03.brg";
                var st = StageData.LoadCS(filename);
                ObjectManager.Instance.Generate_CSController(st, GamePosition, true, false);
            }
            // Late in the phase, the boss dashes to (50, 50) at speed 7 and launches a mirrored
            // SpellCard02_05.
            if (Time > 1100 && Time <= 1220 && TimeMain % 120 == 5)
            {
                DestPoint = PointConvert2Vector2(50f, 50f);
                Velocity = 7f;
                var spellCard = Instantiate(ObjectManager.Instance.BaseObject).AddComponent<SpellCard02_05>();
                spellCard.Mirrored = true;
                spellCard.MyStart();
            }
        }
        //撃破中演出
        public override void GiveEndEffect()
        {
            ObjectManager.Instance.Generate_BulletRemover2(GamePosition);
            //赤背景を元に戻す
            BackFire.SetActive(false);
            WarpController.WarpEnabled = false;
            LifeTime = Time + 150;
            Region = 0;
            // Unlike the base version, this one sends the boss to y yMin - 400 at speed 8 and
            // leaves WarpColor as it is.
            DestPoint = new Vector2(gamePosition.x, BoundRect.yMin - 400);
            Velocity = 8f;
            // StoryActionEndStage goes on the closing story's game object.
            var st = ObjectManager.Instance.Generate_Story("A2_4.sry");
            st.gameObject.AddComponent<StoryActionEndStage>();
        }
    }
}
