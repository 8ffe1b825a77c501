/*
 * Builds the stage menus once in Build and keeps them in four arrays of three, indexed pause,
 * stage clear, game over; Use copies one array into ObjectManager.Instance's three menu fields.
 * One replay save menu, one clear ranking and one survival ranking are built and shared by every
 * menu that takes them, and some menu objects appear in more than one array. The remaining methods
 * build single stage displays: a story window, the clear bonus and a text label.
 */
using Shooting;
using Shooting.Menu;
using Shooting.Planes.Effect;
using Shooting.Planes.Story;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.MainMenuPrefabs;

namespace Host
{
    /// <summary>
    /// The menus and displays of a stage, built as prefabs: items are buttons bound to the menu's
    /// methods, in the order the menus expect.
    /// </summary>
    public static class MenuPrefabs
    {
        /// <summary>The menus the stage scenes choose from, in the stage's order: pause, stage clear, game over.</summary>
        public static GameObject[] Touhou, Old, Survival, Cat;

        /// <summary>
        /// Build must run before Use, or the arrays are still null; calling it again replaces them
        /// with new objects.
        /// </summary>
        public static void Build()
        {
            var replayMenu = ReplaySaveMenu();
            var ranking = LeaderBoardPrefabs.ClearRanking();
            var survival = LeaderBoardPrefabs.SurvivalRanking();
            // These two older menus are built once and reused: gameSet sits in Old, Cat and
            // Survival, gameOver only in Old.
            var gameOver = OldMenu(replayMenu, MenuPause.MenuMode.GameOver);
            var gameSet = OldMenu(replayMenu, MenuPause.MenuMode.GameSet);
            // Entries 0 and 2 both come from PauseMenu and differ only in mode.
            Touhou = new[] { PauseMenu(replayMenu, ranking), GameSetMenu(replayMenu, ranking), PauseMenu(replayMenu, ranking, MenuPause_Touhou.MenuMode.GameOver) };
            Old = new[] { OldMenu(replayMenu, MenuPause.MenuMode.GamePause), gameSet, gameOver };
            // The cat's stages are not days, so their stage clear is the older menu's.
            Cat = new[] { Touhou[0], gameSet, Touhou[2] };
            // The survival pause and game-over menus open the survival ranking, while its stage
            // clear is the same older gameSet menu.
            Survival = new[] { PauseMenu(replayMenu, survival), gameSet, PauseMenu(replayMenu, survival, MenuPause_Touhou.MenuMode.GameOver) };
        }

        /// <summary>Hands the stage its menus.</summary>
        public static void Use(GameObject[] menus)
        {
            // The array needs at least three entries; a shorter one throws
            // IndexOutOfRangeException here.
            ObjectManager.Instance.PauseMenu = menus[0];
            ObjectManager.Instance.GameSetMenu = menus[1];
            ObjectManager.Instance.GameOverMenu = menus[2];
        }

        /// <summary>The pause menu, or the game-over one; its last item opens the ranking.</summary>
        public static GameObject PauseMenu(GameObject replayMenu, GameObject ranking, MenuPause_Touhou.MenuMode mode = MenuPause_Touhou.MenuMode.GamePause)
        {
            // The root's name comes from the mode's enum name, such as "GameOverMenu".
            var root = Menu<MenuPause_Touhou>(mode + "Menu", out var menu);
            menu.MenuTitle = Part(root, "Title", typeof(MoveToPoint2));
            menu.Mode = mode;
            menu.ReplayMenu = replayMenu;
            menu.LeaderBoardMenu = ranking;
            // Only the first item depends on the mode; every mode then gets the same four, five
            // items in all.
            if (mode == MenuPause_Touhou.MenuMode.GameOver)
                Item(menu, "Button_TryAgain", menu.TryAgain);
            else
                Item(menu, "Button_Continue", menu.Continue);
            Item(menu, "Button_Replay", menu.SaveReplay);
            Item(menu, "Button_Restart", menu.Retry);
            Item(menu, "Button_Return", menu.ReturnToMainMenu);
            Item(menu, "Button_LeaderBoard", menu.ViewLeaderboard);
            return Engine.Prefab(root);
        }

        public static GameObject GameSetMenu(GameObject replayMenu, GameObject ranking)
        {
            var root = Menu<MenuPause_Touhou>("GameSetMenu", out var menu);
            menu.MenuTitle = Part(root, "Title", typeof(MoveToPoint2));
            menu.Mode = MenuPause_Touhou.MenuMode.GameSet;
            menu.ReplayMenu = replayMenu;
            menu.LeaderBoardMenu = ranking;
            // Seven items, in this order, each bound to its own menu method.
            Item(menu, "Button_GoToNext", menu.GoToNext);
            Item(menu, "Button_Replay", menu.SaveReplay);
            Item(menu, "Button_Restart", menu.Retry);
            Item(menu, "Button_TutorialRep", menu.WatchTutorialReplay);
            Item(menu, "Button_TryAgain", menu.TryAgain);
            Item(menu, "Button_Return", menu.ReturnToMainMenu);
            Item(menu, "Button_LeaderBoard", menu.ViewLeaderboard);
            return Engine.Prefab(root);
        }

        /// <summary>The older menu: in the game-over mode it offers Try again first, in the pause mode Continue, at a stage clear neither.</summary>
        public static GameObject OldMenu(GameObject replayMenu, MenuPause.MenuMode mode)
        {
            // At a stage clear neither branch runs, leaving three items: Replay, Restart, Return.
            var root = Menu<MenuPause>(mode + "Menu", out var menu);
            menu.MenuTitle = Part(root, "Title", typeof(MoveToPoint2));
            menu.Mode = mode;
            menu.ReplayMenu = replayMenu;
            if (mode == MenuPause.MenuMode.GameOver)
                Item(menu, "Button_TryAgain", menu.TryAgain);
            else if (mode == MenuPause.MenuMode.GamePause)
                Item(menu, "Button_Continue", menu.Continue);
            Item(menu, "Button_Replay", menu.SaveReplay);
            Item(menu, "Button_Restart", menu.Retry);
            Item(menu, "Button_Return", menu.ReturnToMainMenu);
            return Engine.Prefab(root);
        }

        public static GameObject ReplaySaveMenu()
        {
            var root = new GameObject("ReplaySaveMenu", typeof(RectTransform));
            // The slot template has no parent and is built without the Image and MoveToPoint that
            // Item gives other buttons.
            var slot = new GameObject("Slot", typeof(RectTransform), typeof(Button), typeof(TextMeshProUGUI));
            root.AddComponent<MenuReplaySave>().BaseButton = Engine.Prefab(slot);
            return Engine.Prefab(root);
        }

        /// <summary>A story window; with StoryActionEndStage, the stage ends when it closes.</summary>
        public static GameObject Story(bool endsStage = false)
        {
            var story = new GameObject("Story", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(BaseStory));
            // With the default false, only BaseStory is attached.
            if (endsStage)
                story.AddComponent<StoryActionEndStage>();
            return Engine.Prefab(story);
        }

        public static GameObject ClearBonus()
        {
            var root = new GameObject("StageClearBonus", typeof(SpriteRenderer));
            root.AddComponent<ClearBonus_Touhou>();
            // The bonus label starts with empty text.
            Label(root, "BonusText", "");
            return Engine.Prefab(root);
        }

        public static GameObject Text(string name, string text)
        {
            var root = new GameObject(name, typeof(RectTransform));
            Label(root, name + "Text", text);
            return Engine.Prefab(root);
        }

        /// <summary>
        /// Part creates the label as a child of parent, then its text is set.
        /// </summary>
        static void Label(GameObject parent, string name, string text) =>
            Part(parent, name, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = text;
    }
}
