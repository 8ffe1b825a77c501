/*
 * BossNeko holds the defaults shared by every cat boss and two behaviours they all use: scattering
 * point items, and tinting the sprite through a ColorManagerAnima2d on the same object. Subclasses
 * call base.Init first and then override position, SpellTime and Life. BossNeko_Endurance turns
 * its only phase into an unhittable spell with a very long time limit that runs one script, while
 * BossNeko_SCPractice only sets up the warp and back fire. When the end effect completes, both
 * unpause the game and open the game-set menu.
 */
using UnityEngine;
using Shooting.Planes.Effect;

namespace Shooting.Planes.BossStory
{
    public class BossNeko : BaseBossTouhou
    {
        public GameObject SpellBackground1;
        public ColorManagerAnima2d ColorCtrl = null;

        public override void Init()
        {
            base.Init();
            GamePosition = new Vector2(0 ,BoundRect.yMin + 144f);
            DestPoint = new Vector2(0,BoundRect.yMin + 144f);
            MaxHP = 10000;
            HealthPoint = MaxHP;
            Region = 20f;
            Velocity = 6f;
            DirectionDegree = 90f;
            SpellTime = 990;
            LifeTime = 100000;
            OnSpell = false;
            HiRes = false;
            // ColorCtrl is looked up on this same object, and TextureCtrl uses it on every call,
            // so the component has to be present.
            ColorCtrl = GetComponent<ColorManagerAnima2d>();

            
        }


        /// <summary>
        /// Scatters 50 items at random offsets from Ran.Next(-59, 60f) around the boss: the first
        /// 25 are always blue points, and the other 25 are blue when MyPlane.Power is at least 400
        /// and red below that.
        /// </summary>
        public override void GiveItems()
        {
            Vector2 p; 
            for (int i = 0; i < 25; i++)
            {
                p = new Vector2(GamePosition.x + Ran.Next(-59, 60f), GamePosition.y + Ran.Next(-59, 60f));
                ObjectManager.Instance.Generate_Item(p, ItemType.BluePoint);
            }

            for (int i = 0; i < 25; i++)
            {
                p = new Vector2(GamePosition.x + Ran.Next(-59, 60f), GamePosition.y + Ran.Next(-59, 60f));
                if (MyPlane.Power >= 400)
                {
                    ObjectManager.Instance.Generate_Item(p, ItemType.BluePoint);
                }
                else
                {
                    ObjectManager.Instance.Generate_Item(p, ItemType.RedPoint);
                }
            }
        }

        protected override void TextureCtrl()
        {
            Color c = UnityColor;
            // Transparent is on a 0-255 scale and alpha on 0-1, so 255 maps to 1 and 0 maps to 0.
            c.a = Transparent / 255f;
            ColorCtrl.SetColor(c);
        }
    }



    /// <summary>
    /// 猫的耐久弹幕
    /// </summary>
    public class BossNeko_Endurance : BossNeko
    {
        public override void Init()
        {
            base.Init();
            SpellTime = 2190;
            Life = 1;

            GamePosition = new Vector2(100f, BoundRect.yMin - 100f);
            DestPoint = new Vector2(0, BoundRect.yMin + 140f);
            Velocity = 6f;
        }


        protected override void Ctrl1()
        {
            if (Time == 1)
            {
                Boss.BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new Color(0f, 0.4f, 0.7f);
            }

            // A SpellTime of 200000000 puts the time limit far out of reach.
            if (Time == 1)
            {
                OnSpell = true;
                SpellcardHP = MaxHP;
                Armon = 1f;
                SpellTime = 200000000;
            }
            else
            {
                if (Time == 80)
                {
                    Boss.DestPoint = new Vector2(0, -32f);
                    Boss.Velocity = 3f;
                    Boss.Armon = 1f;
                    // From frame 80 the boss cannot be hit, and from frame 120 it fades out,
                    // leaving only the script that starts at frame 160 at (0, -112).
                    Boss.HitEnabled = false;
                    ObjectManager.Instance.Generate_FullPic("FaceNeko", true);
                    GameObject.Instantiate(Boss.SpellBackground);

                    GameObject.Instantiate(ObjectManager.Instance.SpellAttackText);// 弹幕咏唱
                }

                if (Time == 120)
                {
                    Boss.HitEnabled = false;
                    Boss.TransparentVelocity = -5f;
                    WarpController.WarpEnabled = false;
                    Boss.BackFire.SetActive(false);
                }

                if (Time == 160)
                {
                    CS_Data c;
                    string path = "UserBarrage\\St0\\SP\\8F-X.brg";

                    c = StageData.LoadCS(path);

                    ObjectManager.Instance.Generate_CSController(c, new Vector2(0f, -112f), false, false);
                }
            }
        }


        public override void GiveEndEffect()
        {
            OnSpell = false;
            WarpController.WarpEnabled = false;

            base.GiveEndEffect();
            ObjectManager.Instance.Generate_EndBoss(new MyColor(160, 255, 255).ToUnityColor(), new MyColor(160, 255, 255).ToUnityColor(), () =>
            {
                // This callback runs after the end effect finishes: it unpauses the game and opens
                // the game-set menu.
                GlobalDataPackage.PresentStageData.GamePause(false);
                GameObject.Instantiate(ObjectManager.Instance.GameSetMenu);
            });

        }
    }



    /// <summary>
    /// 猫的符卡练习
    /// </summary>
    public class BossNeko_SCPractice : BossNeko
    {
        public override void Init()
        {
            base.Init();
            SpellTime = 2190;
            Life = 1;

            GamePosition = new Vector2(100f, BoundRect.yMin - 100f);
            DestPoint = new Vector2(0, BoundRect.yMin + 140f);
            Velocity = 6f;
        }


        protected override void Ctrl1()
        {
            if (Time == 1)
            {
                Boss.BackFire.SetActive(true);
                WarpController.WarpEnabled = true;
                WarpController.WarpColor = new Color(0f, 0.4f, 0.7f);
            }
        }


        public override void GiveEndEffect()
        {
            OnSpell = false;
            WarpController.WarpEnabled = false;

            base.GiveEndEffect();
            ObjectManager.Instance.Generate_EndBoss(new MyColor(160, 255, 255).ToUnityColor(), new MyColor(160, 255, 255).ToUnityColor(), () =>
            {
                GlobalDataPackage.PresentStageData.GamePause(false);
                GameObject.Instantiate(ObjectManager.Instance.GameSetMenu);
            });
        }
    }
}
