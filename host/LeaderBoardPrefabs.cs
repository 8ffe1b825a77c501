/*
 * Builds the leaderboard menus as GameObject trees using the Menu, Item, Part and Background
 * helpers imported from MainMenuPrefabs, then hands each menu root to Engine.Prefab. Select binds
 * two items to the select menu's own LocalScore and GlobalScore methods and links the player data
 * menu it is given to a clear ranking built on the spot. SurvivalRanking builds its rows through
 * Row, each a part carrying a MenuLeaderBoard_SP_Item whose two text fields point at the row's own
 * labels.
 */
using Shooting;
using Shooting.Menu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.MainMenuPrefabs;

namespace Host
{
    /// <summary>
    /// Steam and the leaderboard screens, built as prefabs.
    /// </summary>
    public static class LeaderBoardPrefabs
    {
        /// <summary>Steam with its two leaderboard services, kept through every scene.</summary>
        public static void Steam()
        {
            // The object gets its three components through the constructor, in the order listed,
            // and no reference to it is kept.
            new GameObject("SteamManager", typeof(SteamLeaderBoard), typeof(SteamLeaderBoard_SP), typeof(SteamManager));
        }

        /// <summary>The score menu of the main menu: the local records, or the online ranking.</summary>
        public static GameObject Select(GameObject playerData)
        {
            // Item appends to menu.MenuItemObjList, so LocalScore is item 0 and GlobalScore item
            // 1.
            var root = Menu<MenuLeaderBoardSelect>("LeaderBoardSelect", out var menu);
            menu.SoundNames = new[] { "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00" };
            Item(menu, "LocalScore", menu.LocalScore).AddComponent<MenuSoundPlay>();
            Item(menu, "GlobalScore", menu.GlobalScore).AddComponent<MenuSoundPlay>();
            menu.PlayerDataMenu = playerData;
            // Each ClearRanking call creates new objects, so this ranking is a separate tree from
            // the one MenuPrefabs.Build makes.
            menu.LeaderBoardMenu = ClearRanking();
            return Engine.Prefab(root);
        }

        /// <summary>The online clear ranking: ten rows of two lines, the title showing the view.</summary>
        public static GameObject ClearRanking()
        {
            var root = Menu<MenuLeaderBoard>("LeaderBoard", out var menu);
            menu.MenuCanvas = root;
            menu.MenuTitle = Part(root, "Title", typeof(SpriteRenderer), typeof(MoveToPoint2));
            menu.Loading = Part(root, "Loading");
            menu.BG = Background(root);
            menu.Description = Part(root, "Description", typeof(Button), typeof(MoveToPoint2));
            // Both line templates are built with no parent, unlike the parts made by Part, so they
            // are not children of root.
            menu.Item1 = Engine.Prefab(new GameObject("Line1", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(MoveToPoint)));
            menu.Item2 = Engine.Prefab(new GameObject("Line2", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(MoveToPoint)));
            // The sprites are looked up now, at build time, so SpriteManager.Instance must already
            // exist when this runs.
            menu.Sprite_Global = SpriteManager.Instance.GetSprite("LeaderBoardGlobal");
            menu.Sprite_My = SpriteManager.Instance.GetSprite("LeaderBoardMy");
            menu.Sprite_Friends = SpriteManager.Instance.GetSprite("LeaderBoardFriends");
            return Engine.Prefab(root);
        }

        /// <summary>The survival ranking: ten rows and the player's own.</summary>
        public static GameObject SurvivalRanking()
        {
            var root = Menu<MenuLeaderBoard_SP>("LeaderBoardSP", out var menu);
            menu.Loading = Part(root, "Loading");
            menu.BG = Background(root);
            menu.Tips = Part(root, "Tips", typeof(Button));
            // The Me row is built through Row like the others but is not added to MenuItemObjList;
            // only Row1 to Row10 are.
            menu.GO_Item_Me = Row(root, "Me");
            for (int i = 0; i < 10; i++)
                menu.MenuItemObjList.Add(Row(root, "Row" + (i + 1)));
            return Engine.Prefab(root);
        }

        /// <summary>
        /// Child names take the row's name as a prefix, so the labels of "Row3" are "Row3Line1" and
        /// "Row3Line2".
        /// </summary>
        static GameObject Row(GameObject parent, string name)
        {
            var row = Part(parent, name, typeof(MoveToPoint));
            var item = row.AddComponent<MenuLeaderBoard_SP_Item>();
            item.TMP1 = Part(row, name + "Line1", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            item.TMP2 = Part(row, name + "Line2", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            return row;
        }
    }
}
