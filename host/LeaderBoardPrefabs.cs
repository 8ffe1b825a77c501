using Shooting;
using Shooting.Menu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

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
            new GameObject("SteamManager", typeof(SteamLeaderBoard), typeof(SteamLeaderBoard_SP), typeof(SteamManager));
        }

        /// <summary>The score menu of the main menu: the local records, or the online ranking.</summary>
        public static GameObject Select(GameObject playerData)
        {
            var root = new GameObject("LeaderBoardSelect", typeof(RectTransform));
            var menu = root.AddComponent<MenuLeaderBoardSelect>();
            menu.SoundNames = new[] { "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00", "se_select00" };
            Item(menu, "LocalScore").GetComponent<Button>().onClick.AddListener(menu.LocalScore);
            Item(menu, "GlobalScore").GetComponent<Button>().onClick.AddListener(menu.GlobalScore);
            menu.PlayerDataMenu = playerData;
            menu.LeaderBoardMenu = ClearRanking();
            return Engine.Prefab(root);
        }

        /// <summary>The online clear ranking: ten rows of two lines, the title showing the view.</summary>
        public static GameObject ClearRanking()
        {
            var root = new GameObject("LeaderBoard", typeof(RectTransform));
            var menu = root.AddComponent<MenuLeaderBoard>();
            menu.MenuCanvas = root;
            menu.MenuTitle = Part(root, "Title", typeof(SpriteRenderer), typeof(MoveToPoint2));
            menu.Loading = Part(root, "Loading");
            menu.BG = Part(root, "BG", typeof(Image), typeof(ImageFade));
            menu.Description = Part(root, "Description", typeof(Button), typeof(MoveToPoint2));
            menu.Item1 = Engine.Prefab(new GameObject("Line1", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(MoveToPoint)));
            menu.Item2 = Engine.Prefab(new GameObject("Line2", typeof(RectTransform), typeof(TextMeshProUGUI), typeof(MoveToPoint)));
            menu.Sprite_Global = SpriteManager.Instance.GetSprite("LeaderBoardGlobal");
            menu.Sprite_My = SpriteManager.Instance.GetSprite("LeaderBoardMy");
            menu.Sprite_Friends = SpriteManager.Instance.GetSprite("LeaderBoardFriends");
            return Engine.Prefab(root);
        }

        /// <summary>The survival ranking: ten rows and the player's own.</summary>
        public static GameObject SurvivalRanking()
        {
            var root = new GameObject("LeaderBoardSP", typeof(RectTransform));
            var menu = root.AddComponent<MenuLeaderBoard_SP>();
            menu.Loading = Part(root, "Loading");
            menu.BG = Part(root, "BG", typeof(Image), typeof(ImageFade));
            menu.Tips = Part(root, "Tips", typeof(Button));
            menu.GO_Item_Me = Row(root, "Me");
            for (int i = 0; i < 10; i++)
                menu.MenuItemObjList.Add(Row(root, "Row" + (i + 1)));
            return Engine.Prefab(root);
        }

        static GameObject Row(GameObject parent, string name)
        {
            var row = Part(parent, name, typeof(MoveToPoint));
            var item = row.AddComponent<MenuLeaderBoard_SP_Item>();
            item.TMP1 = Part(row, name + "Line1", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            item.TMP2 = Part(row, name + "Line2", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            return row;
        }

        static GameObject Item(BaseMenu menu, string name)
        {
            var item = Part(menu.gameObject, name, typeof(Image), typeof(Button), typeof(MoveToPoint), typeof(MenuSoundPlay));
            menu.MenuItemObjList.Add(item);
            return item;
        }

        static GameObject Part(GameObject parent, string name, params System.Type[] components)
        {
            var types = new System.Collections.Generic.List<System.Type> { typeof(RectTransform) };
            types.AddRange(components);
            var part = new GameObject(name, types.ToArray());
            part.transform.SetParent(parent.transform, false);
            return part;
        }
    }
}
