using Shooting;
using Shooting.Planes.BossStory;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scenes a Unity project would hold, built in code: their objects, components and fields.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Title", Title);
            Engine.RegisterScene("Section A", () => Section<StageA>((stage, boss, sp) => { stage.StageBoss = boss; stage.SP = sp; }));
            Engine.RegisterScene("Section B", () => Section<StageB>((stage, boss, sp) => stage.StageBoss = boss));
            // The main menu, under the names the title and the pause menus give it.
            Engine.RegisterScene("BerilMenuMain", MainMenu);
            Engine.RegisterScene("MenuMainBXMTutorial", MainMenu);
            Engine.RegisterScene("MenuMain", () => Menu(MainMenuPrefabs.OldMainMenu()));
            Engine.RegisterScene("Staff", () => new GameObject("Staff").AddComponent<StaffRoll>());
            Engine.RegisterScene("StageSelectA", () => new GameObject("StageSelectA").AddComponent<StageSelectA>());
            Engine.RegisterScene("STG", STG);
            Engine.RegisterScene("StoryStage01", () => StoryScene<StoryStage01>());
            Engine.RegisterScene("StoryStage02", () => StoryScene<StoryStage02>());
            Engine.RegisterScene("StoryStage03", () =>
            {
                var story = Object.Instantiate(ObjectManager.Instance.Story);
                story.SetActive(false);
                StoryScene<StoryStage03>().Story = story.GetComponent<Shooting.Planes.Story.BaseStory>();
            });
            Engine.RegisterScene("StoryStageTouhouCG", () => StoryScene<StoryStageTouhouCG>());
            Engine.RegisterScene("St0", St0);
            Engine.RegisterScene("SP", () =>
            {
                var stage = CatScene<StageEndurance>(MenuPrefabs.Survival, Prefabs.Neko<BossNeko_Endurance>());
                stage.Anim = new GameObject("Background").AddComponent<Animator>();
                stage.BackgroundDestroyer = Inactive("BackgroundDestroyer");
                stage.textAsset = CatScripts();
                stage.HightestRecord = Inactive("HightestRecord");
            });
            Engine.RegisterScene("SCPractice", () =>
            {
                var stage = CatScene<StageSCPractice>(MenuPrefabs.Cat, Prefabs.Neko<BossNeko_SCPractice>());
                stage.Anim = new GameObject("Background").AddComponent<Animator>();
                stage.BackgroundDestroyer = Inactive("BackgroundDestroyer");
                stage.textAsset = CatScripts();
            });
        }

        // The full stage, flown by Beril: its scripts, the cat as mid-boss, then as final boss with
        // its stories.
        static void St0()
        {
            var final = Prefabs.Neko<BossNeko02>();
            final.Story2 = MenuPrefabs.Story(true);
            var stage = CatScene<TouhouStage>(MenuPrefabs.Cat, final, MyPlaneManager.Instance.Beril);
            Boss(stage, "MidBoss", Prefabs.Neko<BossNeko01>());
            stage.Anim = new GameObject("StageAnimation").AddComponent<Animator>();
            stage.StageTitle = Inactive("StageTitle");
            stage.BackgroundDestroyer = Inactive("BackgroundDestroyer");
            stage.Story1 = ObjectManager.Instance.Story;
            stage.textAsset = CatScripts();
        }

        // A stage of the cat: the interface, the input, the plane tagged MyPlane (Misty unless
        // given), the stage with its menus and its final boss.
        static T CatScene<T>(GameObject[] menus, BaseBoss finalBoss, GameObject plane = null) where T : Stage
        {
            Field(menus, plane ?? MyPlaneManager.Instance.MistyZ);
            var stage = new GameObject("Stage").AddComponent<T>();
            Boss(stage, "FinalBoss", finalBoss);
            return stage;
        }

        // What a stage scene holds besides its stage: its menus, the canvas, the input, the
        // player's plane and the interface.
        static void Field(GameObject[] menus, GameObject plane)
        {
            MenuPrefabs.Use(menus);
            new GameObject("Canvas", typeof(Canvas));
            new GameObject("InputCapture").AddComponent<InputCapture>();
            Object.Instantiate(plane);
            Prefabs.Interface();
        }

        // The stage's boss fields are not public, as in a Unity scene's serialized fields.
        static void Boss(Stage stage, string field, BaseBoss boss) =>
            typeof(Stage).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(stage, boss);

        // The MD5 list of the scripts of UserBarrage\St0\.
        static TextAsset CatScripts() => new TextAsset(System.IO.File.ReadAllText("St0.md5"));

        static GameObject Inactive(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        // The stage of the older build: its scripted enemies, then Frenio. The plane is the one
        // the menu hands over, or else the scene's own (Beril's).
        static void STG()
        {
            Field(MenuPrefabs.Old, MyPlaneManager.Instance.Beril);
            new GameObject("Background3D", typeof(Background3D_Manager));
            Boss(new GameObject("Stage").AddComponent<Stage>(), "FinalBoss", Prefabs.Frenio());
        }

        // A scene that only tells a story.
        static T StoryScene<T>() where T : BaseStoryStage
        {
            MenuPrefabs.Use(MenuPrefabs.Old);
            new GameObject("Canvas", typeof(Canvas));
            new GameObject("InputCapture").AddComponent<InputCapture>();
            return new GameObject("Stage").AddComponent<T>();
        }

        static void MainMenu() => Menu(MainMenuPrefabs.MainMenu());

        // A menu scene: the title behind the menus, the canvas, and StageMainMenu, which opens the
        // menu after its intro.
        static void Menu(GameObject menu)
        {
            new GameObject("GameTitle", typeof(SpriteRenderer), typeof(Shooting.Menu.ColorLerp)) { tag = "GameTitle" };
            new GameObject("TitleBackground", typeof(Shooting.Menu.TitleBlurCtrl)) { tag = "BlurablePlane" };
            new GameObject("Canvas", typeof(Canvas));
            new GameObject("InputCapture").AddComponent<InputCapture>();
            new GameObject("StageMainMenu").AddComponent<StageMainMenu>().MenuMain = menu;
        }

        // A practice day: the interface, the input, the Misty plane tagged MyPlane and the stage
        // with its Chinchilla prefab. The stage plays StageSelectData.StageName.
        static void Section<T>(System.Action<T, GameObject, MySprite> fields) where T : Stage
        {
            Field(MenuPrefabs.Touhou, MyPlaneManager.Instance.MistyZ);
            var hitCircles = new GameObject("HitCircles").AddComponent<MySprite>();
            hitCircles.enabled = false;
            var stage = new GameObject("Stage").AddComponent<T>();
            fields(stage, Prefabs.Chinchilla(), hitCircles);
        }

        // The first scene: the managers that live through every scene, the input and the title.
        static void Title()
        {
            // Woken at once, so the plane prefabs below find their sprites.
            Engine.Build(Prefabs.Managers);
            Engine.Build(() => Prefabs.PlaneManager());
            new GameObject("InputCapture").AddComponent<InputCapture>();
            new GameObject("Title").AddComponent<MemuTitle>();
        }
    }
}
