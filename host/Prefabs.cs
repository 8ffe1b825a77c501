using Shooting;
using Shooting.Interface;
using Shooting.Planes.BossStory;
using Shooting.Planes.Effect;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The prefabs a Unity project would hold, built in code. Those with sprites are built after
    /// SpriteManager has loaded them.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>The managers that live through every scene, and the prefabs they make.</summary>
        public static void Managers()
        {
            // Woken at once, so the prefabs below find their sprites.
            Engine.Build(() =>
            {
                var managers = new GameObject("Managers");
                managers.AddComponent<SpriteManager>();
                managers.AddComponent<SoundManager>();
                managers.AddComponent<BGMPlayer>();
                managers.AddComponent<SteamStatsAndAchievements>();
                managers.AddComponent<ObjectManager>();
                LeaderBoardPrefabs.Steam();
            });
            var objects = ObjectManager.Instance;
            objects.BaseObject = Engine.Prefab(new GameObject("BaseObject", typeof(SpriteRenderer)));
            MenuPrefabs.Build();
            MenuPrefabs.Use(MenuPrefabs.Touhou);
            objects.MusicName = Engine.Prefab(new GameObject("MusicName", typeof(SpriteRenderer)));
            objects.StageClearBonus = MenuPrefabs.ClearBonus();
            objects.SpellAttackText = MenuPrefabs.Text("SpellAttackText", "Spell Attack");
            objects.Story = MenuPrefabs.Story();
        }

        /// <summary>Frenio, the boss of "STG", with its aura, magic circle and spell backgrounds.</summary>
        public static BaseBoss Frenio()
        {
            var boss = Rig(new GameObject("Frenio", typeof(SpriteRenderer)).AddComponent<BossFrenio01>());
            boss.SpellBackground1 = Engine.Prefab(Child(null, "SpellBackground1", "SpellBackground"));
            return boss;
        }

        /// <summary>The cat, a boss of "St0" and of the endurance and practice scenes, in the mode T.</summary>
        public static T Neko<T>() where T : BossNeko
        {
            var root = new GameObject(typeof(T).Name, typeof(SpriteRenderer), typeof(ColorManagerAnima2d));
            return Rig(root.AddComponent<T>());
        }

        // A boss prefab with its aura, its magic circle and its spell background.
        static T Rig<T>(T boss) where T : BaseBoss
        {
            boss.BackFire = Child(boss.gameObject, "BackFire", "BackFire");
            boss.BackFire.SetActive(false);
            boss.MagicCircle = Child(boss.gameObject, "MagicCircle", "MagicCircle");
            boss.MagicCircle.AddComponent<MagicCircle>();
            boss.SpellBackground = Engine.Prefab(Child(null, "SpellBackground", "SpellBackground"));
            Engine.Prefab(boss.gameObject);
            return boss;
        }

        /// <summary>The Chinchilla, the boss of the practice days: its boss class is added to a clone.</summary>
        public static GameObject Chinchilla()
        {
            var root = new GameObject("Chinchilla", typeof(SpriteRenderer));
            root.AddComponent<ColorManagerAnima2d>();
            Child(root, "HiResScaleAdjust", "BackFire").SetActive(false);
            var body = Child(root, "Body", "Chinchilla");
            body.AddComponent<Animator>();
            body.AddComponent<BossAnimatorCtrl>();
            return Engine.Prefab(root);
        }

        public static MyPlaneManager PlaneManager()
        {
            var planes = new GameObject("MyPlaneManager").AddComponent<MyPlaneManager>();
            planes.MistyZ = MistyB();
            planes.Beril = Beril();
            return planes;
        }

        /// <summary>Misty B: a sprite-sheet plane whose four drones home on enemies.</summary>
        public static GameObject MistyB()
        {
            var root = Plane<MyPlane_MistyB, SubPlane_MistyB>("MyPlane_MistyB", "MistySub");
            var plane = root.GetComponent<MyPlane_MistyB>();
            var frames = root.AddComponent<MyPlaneTexCtrl>();
            frames.Name = "Misty";
            frames.MyPlane = plane;
            plane.MyBul = Shot("MistyBullet");
            return Engine.Prefab(root);
        }

        /// <summary>Beril: a plane drawn by a rig of sprites, with four drones and the Fantasy Seal bomb.</summary>
        public static GameObject Beril()
        {
            var root = Plane<MyPlane_Beril, BaseSubPlane>("MyPlane_Beril", "BerilSub");
            var plane = root.GetComponent<MyPlane_Beril>();
            root.AddComponent<Animator>();
            root.AddComponent<ColorManagerAnima2d>();
            root.AddComponent<MyPlaneAnimatorCtrl>().MyPlane = plane;
            Child(root, "Body", "Beril");
            plane.MyBul = Shot("BerilBullet");
            var seal = new GameObject("FantasySeal", typeof(SpriteRenderer));
            seal.AddComponent<FantasySeal>().TxtureObject = Sprite("FantasySeal");
            plane.MySpell = Engine.Prefab(seal);
            return Engine.Prefab(root);
        }

        /// <summary>The parts of a stage's interface the planes talk to: Beril's face and the autopilot mark.</summary>
        public static void Interface()
        {
            new GameObject("QBerilFace").AddComponent<QBerilFace>();
            var mark = new GameObject("AIMark", typeof(SpriteRenderer));
            mark.GetComponent<SpriteRenderer>().sprite = Sprite("AIMark");
            mark.AddComponent<AIMark>();
        }

        // A plane tagged "MyPlane" with four drones and the focus marker.
        static GameObject Plane<TPlane, TSub>(string name, string subSprite) where TPlane : BaseMyPlane where TSub : BaseSubPlane
        {
            var root = new GameObject(name, typeof(SpriteRenderer)) { tag = "MyPlane" };
            var plane = root.AddComponent<TPlane>();
            for (int i = 0; i < 4; i++)
                plane.SubPlaneList.Add(Child(root, "SubPlane" + i, subSprite).AddComponent<TSub>());
            Child(root, "Center", null).AddComponent<MyPlaneCenter>().TxtureObject = Sprite("MyPlaneCenter");
            return root;
        }

        static GameObject Shot(string sprite)
        {
            var shot = new GameObject("MyBullet", typeof(SpriteRenderer));
            shot.AddComponent<BaseMyBullet>().TxtureObject = Sprite(sprite);
            return Engine.Prefab(shot);
        }

        static GameObject Child(GameObject parent, string name, string sprite)
        {
            var child = new GameObject(name, typeof(SpriteRenderer));
            if (parent != null)
                child.transform.SetParent(parent.transform, false);
            if (sprite != null) child.GetComponent<SpriteRenderer>().sprite = Sprite(sprite);
            return child;
        }

        static Sprite Sprite(string name) => SpriteManager.Instance.GetSprite(name);
    }
}
