/*
 * Shows a config menu with no settings logic of its own, and its Update does nothing. Start
 * offsets the items left in the same staggered way as the other config menus and selects the
 * second one. Quit saves the shared settings, moves everything off screen and returns control to
 * the parent menu.
 */
namespace Shooting.Menu
{
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class MenuProgramConfig : BaseMenu
    {
        public bool LastLeft;
        public bool LastRight;

        public GameObject BG;
        public GameObject Title;

        public List<TextMeshProUGUI> ButtonTMPList;

        public string SelectedButtonName { get; set; }

        // Use this for initialization
        void Start()
        {
            MenuMainBXMTutorial.OnMainMenu = false;

            this.SetParentInterface();
            // Item i starts 400 + 100*i units left of its layout position, which DestPoint keeps.
            var MenuItemsOutset = 400f;
            for (var i = 0; i < this.MenuItemObjList.Count; i++)
            {
                this.MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint = this.MenuItemObjList[i].GetComponent<RectTransform>().localPosition;
                this.MenuItemObjList[i].GetComponent<RectTransform>().localPosition = new Vector2(this.MenuItemObjList[i].GetComponent<RectTransform>().localPosition.x - MenuItemsOutset, this.MenuItemObjList[i].GetComponent<RectTransform>().localPosition.y);
                MenuItemsOutset += 100;
            }

            // select a menu item
            if (this.MenuItemObjList.Count > 1)
            {
                // Selection is skipped when fewer than two items exist, so index 1 is never read
                // out of range.
                this.MenuItemObjList[1].GetComponent<Button>().Select();
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        //Quit the config menu
        public void Quit()
        {
            GlobalDataPackage.SettingData.Save();

            Title.GetComponent<MoveToPoint2>().DestPoint.y = 7.0f;
            SoundManager.Instance.SoundPlay("se_cancel00.wav");
            this.DisableMenuItems();
            // move each menu item to the left
            for (var i = 0; i < this.MenuItemObjList.Count; i++)
            {
                // move the object to a new position
                this.MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint.x = -1700f;
            }
            this.BG.GetComponent<ImageFade>().StartFadeOut();
            // The task turns OnMainMenu back on and activates the parent menu before selecting its
            // button and enabling its items. It destroys this object last, and it is assigned
            // before WaitToStart(18) is called.
            this.Task = () =>
            {
                MenuMainBXMTutorial.OnMainMenu = true;
                ParentMenu.SetActive(true);
                ParentButton.GetComponent<Button>().Select();
                ParentMenu.GetComponent<BaseMenu>().EnableMenuItems();
                Destroy(this.gameObject);
            };
            this.WaitToStart(18);
        }


    }
}
