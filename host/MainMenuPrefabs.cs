/*
 * Builds the main menu and every menu it opens as GameObject trees, handing each root to
 * Engine.Prefab. Menu makes a root holding the menu component, Part adds a child with a
 * RectTransform plus the given components, and Item adds a button part to the menu's
 * MenuItemObjList, so the order of Item calls sets each menu's item order. Wrap links those
 * buttons into a looping up and down chain, and OnSelect adds an EventTrigger whose Select
 * callback gets persistent listeners through UnityEventTools. MainMenu builds all its submenus
 * eagerly and stores the returned objects in the menu's fields.
 */
using System.Collections.Generic;
using Shooting;
using Shooting.Menu;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The main menu and the menus it opens, built as prefabs: items are buttons bound to the
    /// menus' methods, in the order the menus expect.
    /// </summary>
    public static class MainMenuPrefabs
    {
        /// <summary>
        /// One array instance is assigned to MainMenu, OldMainMenu and ReplayLoad, so a write
        /// through any menu's SoundNames shows in the others.
        /// </summary>
        static readonly string[] SelectSounds = { "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00" };

        /// <summary>The main menu: stage select, replay, player data, music room, option, leaderboard, exit.</summary>
        public static GameObject MainMenu()
        {
            var root = Menu<MenuMainBXMTutorial>("MainMenu", out var menu);
            menu.SoundNames = SelectSounds;
            // Items land in MenuItemObjList in call order: StageSelect at index 0 through Exit at
            // index 6.
            Item(menu, "StageSelect", menu.StageSelect).AddComponent<MenuSoundPlay>();
            Item(menu, "Replay", menu.Replay).AddComponent<MenuSoundPlay>();
            Item(menu, "PlayerData", menu.PlayerData).AddComponent<MenuSoundPlay>();
            Item(menu, "MusicRoom", menu.MusicRoom).AddComponent<MenuSoundPlay>();
            Item(menu, "Option", menu.Option).AddComponent<MenuSoundPlay>();
            Item(menu, "LeaderBoard", menu.LeaderBoard).AddComponent<MenuSoundPlay>();
            Item(menu, "Exit", menu.Exit).AddComponent<MenuSoundPlay>();
            menu.StageSelectMenu = StageSelect();
            menu.ReplayMenu = ReplayLoad();
            menu.PlayerDataMenu = PlayerData();
            // This must follow the PlayerDataMenu assignment above; moved earlier, it would pass
            // null to the leaderboard select menu.
            menu.LeaderBoardMenu = LeaderBoardPrefabs.Select(menu.PlayerDataMenu);
            // The field takes the MenuMusicRoom component, fetched from the object Engine.Prefab
            // returned, not the GameObject itself.
            menu.MusicRoomMenu = MusicRoom().GetComponent<MenuMusicRoom>();
            menu.OptionMenu = Option();
            menu.InterfaceFadeOut = FadeOut();
            // This BGM fade object is separate from the one StageSelect builds for its pages.
            menu.BGM_FadeOut = Engine.Prefab(new GameObject("BGM_FadeOut", typeof(BGM_FadeOut)));
            return Engine.Prefab(root);
        }

        /// <summary>The older main menu: start "St0", replay, exit.</summary>
        public static GameObject OldMainMenu()
        {
            // The older menu builds its own replay list and fade object, so nothing here is shared
            // with MainMenu.
            var root = Menu<MenuMain>("MenuMain", out var menu);
            menu.SoundNames = SelectSounds;
            Item(menu, "Start", menu.StartStageOne).AddComponent<MenuSoundPlay>();
            Item(menu, "Replay", menu.Replay).AddComponent<MenuSoundPlay>();
            Item(menu, "Exit", menu.Exit).AddComponent<MenuSoundPlay>();
            menu.ReplayMenu = ReplayLoad();
            menu.InterfaceFadeOut = FadeOut();
            return Engine.Prefab(root);
        }

        /// <summary>
        /// Every call creates a new fade object, so each caller gets its own.
        /// </summary>
        static GameObject FadeOut() => Engine.Prefab(new GameObject("InterfaceFadeOut", typeof(RectTransform), typeof(Image), typeof(InterfaceFadeOut)));

        // Stage select: two pages of days, A-1 to A-7 and B-1 to B-9, each day telling about
        // itself when the cursor is on it.
        static GameObject StageSelect()
        {
            // Days are added with Item on each page, not on select, so page A's MenuItemObjList
            // holds A-1 to A-7 and page B's holds B-1 to B-9.
            var root = Menu<SectionSelect>("StageSelectMenu", out var select);
            select.Title = Part(root, "Title", typeof(MoveToPoint2));
            select.BG = Background(root);
            select.SectionName = Part(root, "SectionName", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            select.SectionSpriteList = new List<Sprite> { Sprite("SectionA"), Sprite("SectionB") };
            select.RouteList = new List<MoveToPoint2>();
            select.SectionMenuList = new List<MenuSection>();
            select.CursorList = new List<GameObject>();
            // One fade and one BGM fade object serve both pages.
            var fade = FadeOut();
            var bgmFade = Engine.Prefab(new GameObject("BGM_FadeOut", typeof(BGM_FadeOut)));
            // The loop runs A then B, so index 0 of RouteList, CursorList and SectionMenuList
            // refers to section A, matching SectionSpriteList's first sprite.
            foreach (var (section, days) in new[] { ("A", 7), ("B", 9) })
            {
                select.RouteList.Add(Part(root, "Route" + section, typeof(MoveToPoint2)).GetComponent<MoveToPoint2>());
                var cursor = Part(root, "Cursor" + section);
                select.CursorList.Add(cursor);
                // The part is made with no extra components and MenuSection is added afterward, so
                // page.gameObject is this Section part and days become its children.
                var page = Part(root, "Section" + section).AddComponent<MenuSection>();
                page.InterfaceFadeOut = fade;
                page.BGMFadeOut = bgmFade;
                var stageName = Part(page.gameObject, "StageName", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
                var description = Part(page.gameObject, "Description", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
                // Twinkle is a child of the section's cursor and is shared by every day in that
                // section.
                var twinkle = Part(cursor, "Twinkle");
                for (int i = 1; i <= days; i++)
                {
                    var day = Item(page, section + "-" + i, page.StartStage);
                    var camera = day.AddComponent<MenuCameraCtrl>();
                    camera.Target = day.transform;
                    camera.CursurObj = cursor;
                    camera.StageName = stageName;
                    camera.Description = description;
                    camera.CursorTwinkle = twinkle;
                    // Each day's Select trigger calls SetCameraTarget on that day's own
                    // MenuCameraCtrl, so moving the cursor onto A-3 targets A-3's transform.
                    UnityEventTools.AddVoidPersistentListener(OnSelect(day), camera.SetCameraTarget);
                }
                // Wrap runs after every day exists, so on page A moving down from A-7 returns to
                // A-1.
                Wrap(page);
                select.SectionMenuList.Add(page);
            }
            return Engine.Prefab(root);
        }

        // The replay list: its 25 slots are made from the BaseButton prefab.
        static GameObject ReplayLoad()
        {
            var root = Menu<MenuReplayLoad>("ReplayMenu", out var menu);
            menu.SoundNames = SelectSounds;
            menu.Title = Part(root, "Title", typeof(MoveToPoint2));
            menu.BG = Background(root);
            menu.MenuContainer = Part(root, "MenuContainer", typeof(MoveToPoint));
            // The slot template has no parent; its Text child is added before it is handed to
            // Engine.Prefab.
            var slot = new GameObject("BaseButton", typeof(RectTransform), typeof(Image), typeof(Button), typeof(MoveToPoint), typeof(MenuSoundPlay), typeof(BaseMenuItemTMP));
            Part(slot, "Text", typeof(TextMeshProUGUI));
            menu.BaseButton = Engine.Prefab(slot);
            return Engine.Prefab(root);
        }

        // The records: nine rows, the start count and the play time.
        static GameObject PlayerData()
        {
            var root = Menu<MenuPlayerData>("PlayerDataMenu", out var menu);
            root.AddComponent<MenuSoundPlay>().SoundName = "se_select00";
            menu.Title = Part(root, "Title", typeof(MoveToPoint2));
            menu.BG = Background(root);
            menu.DescriptionGroup = Part(root, "DescriptionGroup", typeof(MoveToPoint2));
            menu.StartTimesText = Part(menu.DescriptionGroup, "StartTimes", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
            menu.PlayTimeText = Part(menu.DescriptionGroup, "PlayTime", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
            // The nine rows are plain parts under root, not Items, so they are not in
            // MenuItemObjList and have no click binding.
            menu.ItemArr = new GameObject[9];
            for (int i = 0; i < 9; i++)
                menu.ItemArr[i] = Part(root, "Row" + (i + 1), typeof(MoveToPoint), typeof(TextMeshProUGUI), typeof(Button));
            return Engine.Prefab(root);
        }

        // The music room: its rows are made from the item prefab.
        static GameObject MusicRoom()
        {
            var root = Menu<MenuMusicRoom>("MusicRoomMenu", out var menu);
            menu.Title = Part(root, "Title", typeof(MoveToPoint2));
            menu.BG = Background(root);
            menu.Items = Part(root, "Items");
            menu.Description = Part(root, "Description", typeof(MoveToPoint2));
            menu.TMP = Part(menu.Description, "Text", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            menu.AudioVisualizer = Part(root, "AudioVisualizer", typeof(Image), typeof(AudioVisualizer)).GetComponent<AudioVisualizer>();
            var row = new GameObject("MusicRoomItem", typeof(RectTransform), typeof(Image), typeof(Button), typeof(MoveToPoint));
            var item = row.AddComponent<MenuMusicRoomItem>();
            // The item's image field points at the row's own Image, not at a child.
            item.ItemImg = row.GetComponent<Image>();
            // The click listener is bound to the template's own MenuMusicRoomItem.
            row.GetComponent<Button>().onClick.AddListener(item.WaitToDoTask);
            menu.MenuMusicRoomItem = Engine.Prefab(row);
            return Engine.Prefab(root);
        }

        // The options and the three settings menus they open.
        static GameObject Option()
        {
            var root = Menu<MenuOptionBeril>("OptionMenu", out var menu);
            // Items in order: keyboard, pad, program; the three config menus are built right after
            // and stored in the matching fields.
            Item(menu, "KeyBoardConfig", menu.KeyBoardConfig);
            Item(menu, "JoyStickConfig", menu.JoyStickConfig);
            Item(menu, "ProgramConfig", menu.ProgramConfig);
            menu.KeyBoardConfigMenu = KeyBoardConfig();
            menu.JoyStickConfigMenu = JoyStickConfig();
            menu.ProgramConfigMenu = ProgramConfig();
            return Engine.Prefab(root);
        }

        // Keyboard keys: a row for each action (the row chosen takes the next key), then Set
        // default and Quit; the labels show Left, Right, Up, Down, Shoot, Bomb, Slow, Skip, Pause.
        static GameObject KeyBoardConfig()
        {
            var root = Menu<MenuKeyBoardConfig>("KeyBoardConfig", out var menu);
            menu.Title = Part(root, "Title", typeof(MoveToPoint2));
            menu.BG = Background(root);
            menu.ButtonTMPList = new List<TextMeshProUGUI>();
            // CreateDelegate binds the SelectedButtonName setter of this menu instance as a
            // UnityAction<string>, which the string persistent listeners need; a missing property
            // makes GetProperty return null and this line throw.
            var setter = (UnityAction<string>)System.Delegate.CreateDelegate(typeof(UnityAction<string>), menu, typeof(MenuKeyBoardConfig).GetProperty("SelectedButtonName").SetMethod);
            // Ten action rows plus SetDefault and Quit make 12 items, while ButtonTMPList receives
            // nine labels in the shown order, so Special's label is built but not listed.
            ConfigRows(menu, setter, "Key", new[] { "Up", "Down", "Left", "Right", "Shoot", "Bomb", "Special", "Slow", "Skip", "Pause" },
                new[] { "Left", "Right", "Up", "Down", "Shoot", "Bomb", "Slow", "Skip", "Pause" }, menu.ButtonTMPList, menu.SetDefault, menu.Quit);
            return Engine.Prefab(root);
        }

        // Pad buttons: the pad type (left and right change it), a row for each action, Set
        // default and Quit; the labels show Shoot, Bomb, Slow, Skip, Pause.
        static GameObject JoyStickConfig()
        {
            var root = Menu<MenuJoyStickConfig>("JoyStickConfig", out var menu);
            menu.Title = Part(root, "Title", typeof(MoveToPoint2));
            menu.BG = Background(root);
            menu.ButtonTMPList = new List<TextMeshProUGUI>();
            var setter = (UnityAction<string>)System.Delegate.CreateDelegate(typeof(UnityAction<string>), menu, typeof(MenuJoyStickConfig).GetProperty("SelectedButtonName").SetMethod);
            // Type is passed no action, so it has no click listener and is driven only by its
            // Select trigger; it is item 0, ahead of the rows ConfigRows adds.
            var type = Item(menu, "Type", null);
            Part(type, "PadType", typeof(TextMeshProUGUI), typeof(GamePadType));
            Part(type, "PadName", typeof(TextMeshProUGUI), typeof(GamePadName));
            UnityEventTools.AddStringPersistentListener(OnSelect(type), setter, "Type");
            // After Type come six action rows, SetDefault and Quit, nine items in all, with five
            // labels in ButtonTMPList.
            ConfigRows(menu, setter, "Button", new[] { "Shoot", "Bomb", "Special", "Slow", "Skip", "Pause" },
                new[] { "Shoot", "Bomb", "Slow", "Skip", "Pause" }, menu.ButtonTMPList, menu.SetDefault, menu.Quit);
            return Engine.Prefab(root);
        }

        // The rows of a key or button config: one for each action with its label (the part named
        // labelPart), then Set default and Quit; choosing a row names it through setter. The labels
        // of shown, in that order, go into labelList.
        static void ConfigRows(BaseMenu menu, UnityAction<string> setter, string labelPart, string[] actions, string[] shown,
            List<TextMeshProUGUI> labelList, UnityAction setDefault, UnityAction quit)
        {
            // Labels are keyed by action name; a name in shown that is missing from actions makes
            // the lookup below throw KeyNotFoundException, and a repeated action overwrites the
            // earlier label.
            var labels = new Dictionary<string, TextMeshProUGUI>();
            foreach (var action in actions)
            {
                var row = Item(menu, action, null);
                labels[action] = Part(row, labelPart, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
                // Each row passes its own name, so selecting the Bomb row calls setter with
                // "Bomb".
                UnityEventTools.AddStringPersistentListener(OnSelect(row), setter, action);
            }
            foreach (var action in shown)
                labelList.Add(labels[action]);
            // These two rows take both a click action and a Select listener that names them,
            // unlike the action rows, which have no click action.
            UnityEventTools.AddStringPersistentListener(OnSelect(Item(menu, "SetDefault", setDefault)), setter, "SetDefault");
            UnityEventTools.AddStringPersistentListener(OnSelect(Item(menu, "Quit", quit)), setter, "Quit");
            // Wrap covers the menu's whole MenuItemObjList, so the pad menu's Type item, added
            // before this method ran, joins the loop.
            Wrap(menu);
        }

        /// <summary>
        /// Two items, Program with no click action and Quit; ButtonTMPList stays empty.
        /// </summary>
        static GameObject ProgramConfig()
        {
            var root = Menu<MenuProgramConfig>("ProgramConfig", out var menu);
            menu.Title = Part(root, "Title", typeof(MoveToPoint2));
            menu.BG = Background(root);
            menu.ButtonTMPList = new List<TextMeshProUGUI>();
            Item(menu, "Program", null);
            Item(menu, "Quit", menu.Quit);
            Wrap(menu);
            return Engine.Prefab(root);
        }

        /// <summary>
        /// The menu component is added after the RectTransform, and the root and the component both
        /// come back to the caller, through the return value and the out parameter.
        /// </summary>
        internal static GameObject Menu<T>(string name, out T menu) where T : BaseMenu
        {
            var root = new GameObject(name, typeof(RectTransform));
            menu = root.AddComponent<T>();
            return root;
        }

        // A button item of the menu, bound to action when there is one.
        internal static GameObject Item(BaseMenu menu, string name, UnityAction action)
        {
            // The item is a child of the menu's own GameObject, with a RectTransform from Part
            // plus Image, Button and MoveToPoint.
            var item = Part(menu.gameObject, name, typeof(Image), typeof(Button), typeof(MoveToPoint));
            // A null action leaves the button with no click listener; callers pass null for rows
            // that only respond to Select events.
            if (action != null)
                item.GetComponent<Button>().onClick.AddListener(action);
            menu.MenuItemObjList.Add(item);
            return item;
        }

        // Up and down move through the items, wrapping round.
        static void Wrap(BaseMenu menu)
        {
            var items = menu.MenuItemObjList;
            // With three items, item 0 gets up = (0+2)%3 = 2 and down = 1, and item 2 gets down =
            // 0; an empty list skips the loop, so there is no modulo by zero, and a single item
            // links to itself.
            for (int i = 0; i < items.Count; i++)
            {
                items[i].GetComponent<Button>().navigation = new Navigation
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnUp = items[(i + items.Count - 1) % items.Count].GetComponent<Button>(),
                    selectOnDown = items[(i + 1) % items.Count].GetComponent<Button>(),
                };
            }
        }

        // The event an item sends when the cursor comes onto it.
        static UnityEventBase OnSelect(GameObject item)
        {
            // Each call adds another EventTrigger component to the item, holding this one Select
            // entry.
            var entry = new EventTrigger.Entry { eventID = EventTriggerType.Select };
            item.AddComponent<EventTrigger>().triggers.Add(entry);
            // The entry's callback is returned as UnityEventBase so UnityEventTools can attach
            // persistent listeners of either void or string form.
            return entry.callback;
        }

        internal static GameObject Background(GameObject parent) => Part(parent, "BG", typeof(Image), typeof(ImageFade));

        internal static GameObject Part(GameObject parent, string name, params System.Type[] components)
        {
            // RectTransform always comes first, so every part is a UI element whatever components
            // are passed.
            var types = new List<System.Type> { typeof(RectTransform) };
            types.AddRange(components);
            var part = new GameObject(name, types.ToArray());
            // SetParent with false keeps the new part's local position, rotation and scale rather
            // than its world ones.
            part.transform.SetParent(parent.transform, false);
            return part;
        }

        /// <summary>
        /// The sprite is fetched from SpriteManager.Instance at build time.
        /// </summary>
        static Sprite Sprite(string name) => SpriteManager.Instance.GetSprite(name);
    }
}
