/*
 * Runs the options menu. Start focuses the first item, Update sends Cancel or Pause to Quit, and
 * each of the three public handlers opens one settings menu through Open. Open disables this
 * menu's items and stores a Task that spawns the chosen prefab, links it back to this object and
 * to the item that opened it, then hides this menu; WaitToStart(18) follows.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
    /// <summary>
    /// The options: its items open the keyboard, pad and program settings, which come back here;
    /// Cancel returns to the menu that opened it.
    /// </summary>
    public class MenuOptionBeril : BaseMenu
    {
        public GameObject KeyBoardConfigMenu;
        public GameObject JoyStickConfigMenu;
        public GameObject ProgramConfigMenu;

        private void Start()
        {
            SetParentInterface();
            // The check lets a menu with no items start without indexing an empty list.
            if (MenuItemObjList.Count > 0)
            {
                MenuItemObjList[0].GetComponent<Button>().Select();
            }
        }

        private void Update()
        {
            if (!OnMenuSelect && (Input.GetButtonDown("Cancel") || Input.GetButtonDown("Pause")))
            {
                Quit();
            }
        }

        public void KeyBoardConfig()
        {
            Open(KeyBoardConfigMenu, 0);
        }

        public void JoyStickConfig()
        {
            Open(JoyStickConfigMenu, 1);
        }

        public void ProgramConfig()
        {
            Open(ProgramConfigMenu, 2);
        }

        public void Quit()
        {
            SoundManager.Instance.SoundPlay("se_cancel00.wav");
            Close();
        }

        /// <summary>
        /// item is the position in MenuItemObjList of the button that opened the child menu, so 0,
        /// 1 and 2 must follow the items' order for the child to return focus to the right button.
        /// </summary>
        private void Open(GameObject prefab, int item)
        {
            DisableMenuItems();
            Task = () =>
            {
                BaseMenu menu = Instantiate(prefab).GetComponent<BaseMenu>();
                menu.ParentMenu = gameObject;
                menu.ParentButton = MenuItemObjList[item];
                gameObject.SetActive(false);
            };
            WaitToStart(18);
        }
    }
}
