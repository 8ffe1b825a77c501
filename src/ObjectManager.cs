using System.Collections.Generic;
using Shooting.Planes.Bullet;
using Shooting.Planes.CS;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using StoryData;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Singleton that makes the objects of the field and keeps the lists of those alive. The stage
    /// tick runs them through UpdateObjects.
    /// </summary>
    public class ObjectManager : MonoBehaviour
    {
        public static ObjectManager Instance = null;
        /// <summary>Blank object prefab that object components are added to.</summary>
        public GameObject BaseObject;
        /// <summary>Menus of a stage: pause, stage clear and game over.</summary>
        public GameObject PauseMenu;
        public GameObject GameSetMenu;
        public GameObject GameOverMenu;
        /// <summary>The banner naming the music that starts.</summary>
        public GameObject MusicName;
        public GameObject StageClearBonus;
        public GameObject SpellAttackText;
        /// <summary>The window stories are told in.</summary>
        public GameObject Story;

        public List<Shooting.BaseObject> ObjectList = new List<Shooting.BaseObject>();
        /// <summary>Enemies and bosses: what the player's shots hit.</summary>
        public List<Shooting.BaseObject> EnemyPlaneList = new List<Shooting.BaseObject>();
        /// <summary>Enemy bullets and lasers: what hits the player and what clears remove.</summary>
        public List<Shooting.BaseObject> EnemyBulletList = new List<Shooting.BaseObject>();
        /// <summary>The player's bombs while they last.</summary>
        public List<Shooting.BaseObject> SpellList = new List<Shooting.BaseObject>();

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>Starts the object lists anew for a stage.</summary>
        public void GenerateCathe()
        {
            ObjectList.Clear();
            EnemyPlaneList.Clear();
            EnemyBulletList.Clear();
            SpellList.Clear();
        }

        public void Add(Shooting.BaseObject obj)
        {
            ObjectList.Add(obj);
            if (obj is BaseBoss || obj is EnemyPlane)
            {
                EnemyPlaneList.Add(obj);
            }
            else if (obj is BaseBullet_Touhou)
            {
                EnemyBulletList.Add(obj);
            }
            else if (obj is Shooting.Planes.MyPlane.FantasySeal)
            {
                SpellList.Add(obj);
            }
        }

        /// <summary>
        /// One tick of every object: all move, then all test their hits, then all are shown, then
        /// those that are done are removed. Objects made during the tick start on the next one.
        /// </summary>
        public void UpdateObjects()
        {
            Shooting.BaseObject[] list = ObjectList.ToArray();
            foreach (Shooting.BaseObject obj in list)
            {
                if (obj != null)
                {
                    obj.Ctrl();
                }
            }
            foreach (Shooting.BaseObject obj in list)
            {
                if (obj != null)
                {
                    obj.HitCheckAll();
                }
            }
            foreach (Shooting.BaseObject obj in list)
            {
                if (obj == null)
                {
                    continue;
                }
                obj.SetUnityProperty();
                obj.ClearFlags();
            }
            foreach (Shooting.BaseObject obj in list)
            {
                if (obj != null && !obj.OutBoundary())
                {
                    continue;
                }
                ObjectList.Remove(obj);
                EnemyPlaneList.Remove(obj);
                EnemyBulletList.Remove(obj);
                SpellList.Remove(obj);
                if (obj != null)
                {
                    Destroy(obj.gameObject);
                }
            }
        }

        /// <summary>
        /// An effect at position, not yet started. A null spriteName leaves the sprite to the caller;
        /// flag draws it with additive blending.
        /// </summary>
        public BaseEffect Generate_BaseEffect(Vector2 position, string spriteName, float velocity, float direction, bool flag = false)
        {
            BaseEffect effect = Instantiate(BaseObject).AddComponent<BaseEffect>();
            effect.GamePosition = position;
            if (spriteName != null)
            {
                effect.TxtureObject = SpriteManager.Instance.GetSprite(spriteName);
            }
            effect.Velocity = velocity;
            effect.Direction = direction;
            effect.Active = flag;
            return effect;
        }

        public void Generate_Item(Vector2 position, ItemType type)
        {
            Item item = Instantiate(BaseObject).AddComponent<Item>();
            item.GamePosition = position;
            item.Type = type;
            item.MyStart();
        }

        /// <summary>An enemy bullet of that kind, not yet started.</summary>
        public BaseBullet_Touhou Generate_Bullet(BulletType type)
        {
            Bullet_Touhou_01 bullet = Instantiate(BaseObject).AddComponent<Bullet_Touhou_01>();
            if (type == BulletType.ThunderBall)
            {
                bullet.TxtureObject = SpriteManager.Instance.GetSprite("ThunderBall");
            }
            return bullet;
        }

        /// <summary>
        /// A wave from position that grows 12 a tick for 40 ticks and clears the enemy bullets it
        /// reaches. The barrage scripts started without undispear stop at once.
        /// </summary>
        public void Generate_BulletRemover2(Vector2 position)
        {
            foreach (Shooting.BaseObject obj in ObjectList)
            {
                CSEmitterController controller = obj as CSEmitterController;
                if (controller != null && !controller.Undispear)
                {
                    controller.LifeTime = 0;
                }
            }
            BaseEffect wave = Generate_BaseEffect(position, null, 0, 0);
            wave.LifeTime = 40;
            wave.Transparent = 0;
            wave.CtrlCall = () =>
            {
                foreach (Shooting.BaseObject bullet in EnemyBulletList)
                {
                    if (!bullet.UnRemoveable && wave.GetDistance(bullet) < wave.Time * 12)
                    {
                        bullet.LifeTime = 0;
                    }
                }
            };
            wave.MyStart();
        }

        /// <summary>Sixteen sparks of that colour that close in on position over 20 ticks.</summary>
        public void Generate_EnergyCharge(Color color, Vector2 position)
        {
            for (int i = 0; i < 16; i++)
            {
                float angle = i * Mathf.PI / 8;
                BaseEffect spark = Generate_BaseEffect(position + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * 80, "ParticleStar3_10", 4, angle + Mathf.PI, true);
                spark.ColorValue = new MyColor((int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
                spark.LifeTime = 20;
                spark.MyStart();
            }
        }

        /// <summary>The boss explodes in two colours; afterwards onEnd runs once, callBackTime ticks on.</summary>
        public void Generate_EndBoss(Color color1, Color color2, EndBoss.EndActionCallBack onEnd, int callBackTime = 120)
        {
            EndBoss end = Instantiate(BaseObject).AddComponent<EndBoss>();
            end.Color1 = color1;
            end.Color2 = color2;
            end.CallBack = onEnd;
            end.CallBackTime = callBackTime;
            end.MyStart();
        }

        /// <summary>A mid-boss exploding, a smaller and shorter burst; afterwards onEnd runs once.</summary>
        public void Generate_EndBossSmall(Color color1, Color color2, EndBoss.EndActionCallBack onEnd)
        {
            Generate_EndBoss(color1, color2, onEnd, 60);
        }

        /// <summary>The warning that a boss is coming, shown at position for 150 ticks.</summary>
        public void GenerateBossAppear(Vector3 position)
        {
            BaseEffect warning = Generate_BaseEffect(position, "BossAppear", 0, 0);
            warning.LifeTime = 150;
            warning.MyStart();
            SoundManager.Instance.SoundPlay("se_cat00.wav");
        }

        /// <summary>
        /// A full-length portrait declaring a spell card: it slides in from the right (or, with
        /// fromRight false, from the left) and fades out over 90 ticks.
        /// </summary>
        public void Generate_FullPic(string picName, bool fromRight)
        {
            BaseEffect pic = Generate_BaseEffect(new Vector2(fromRight ? 120 : -120, 0), picName, 2f, fromRight ? Mathf.PI : 0);
            pic.AsBackground = true;
            pic.LifeTime = 90;
            pic.TransparentVelocity = -3f;
            pic.MyStart();
        }

        /// <summary>Tells the story sryFile in the stage's story window.</summary>
        public BaseStory Generate_Story(string sryFile)
        {
            return Generate_Story(Story, sryFile);
        }

        /// <summary>Tells the story sryFile in a window made from storyPrefab.</summary>
        public BaseStory Generate_Story(GameObject storyPrefab, string sryFile)
        {
            BaseStory story = Instantiate(storyPrefab).GetComponent<BaseStory>();
            story.SData = StoryDataPackage.Load(sryFile);
            story.MyStart();
            return story;
        }

        /// <summary>
        /// Starts a barrage script at position. With BindBoss it moves with the boss; with undispear
        /// a bullet clear does not stop it.
        /// </summary>
        public CSEmitterController Generate_CSController(CS_Data data, Vector2 position, bool BindBoss = false, bool undispear = false)
        {
            CSEmitterController controller = Instantiate(BaseObject).AddComponent<CSEmitterController>();
            controller.Data = data;
            controller.GamePosition = position;
            controller.Undispear = undispear;
            if (BindBoss)
            {
                controller.SetBinding(GlobalDataPackage.PresentStageData.Boss, true);
            }
            controller.MyStart();
            return controller;
        }
    }
}
