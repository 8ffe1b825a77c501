using Shooting;
using UnityEngine;
using UnityEngine.UI;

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
            Engine.RegisterScene("StageSelectA", () => new GameObject("StageSelectA").AddComponent<StageSelectA>());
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
            new GameObject("Canvas", typeof(Canvas));
            new GameObject("InputCapture").AddComponent<InputCapture>();
            Object.Instantiate(MyPlaneManager.Instance.MistyZ);
            Prefabs.Interface();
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
