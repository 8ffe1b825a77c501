/*
 * Lets the player rebind keyboard keys for movement and actions in a config menu laid out like the
 * joystick one. Start shifts the items left by growing offsets and selects the second one. Each
 * Update captures a newly pressed key into the action named by SelectedButtonName and refreshes
 * the labels from the shared key map. SetDefault restores the standard arrow, Z, X and C layout,
 * and Quit saves and hands control back to the parent menu after the exit animation.
 */
using System;
using System.Collections.Generic;
using TMPro;

namespace Shooting.Menu
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class MenuKeyBoardConfig : BaseMenu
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
            // Offsets grow by 100 per item (400, 500, 600 and so on), and DestPoint records each
            // item's laid-out position before the shift.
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
                // Index 1 is selected only when at least two items exist.
                this.MenuItemObjList[1].GetComponent<Button>().Select();
            }
        }

        // Update is called once per frame
        void Update()
        {
            var LeftKey =  Input.GetAxis("Horizontal") < 0f;
            var RightKey = Input.GetAxis("Horizontal") > 0f;

            var Key = GlobalDataPackage.SettingData.KeyMap;
            switch (SelectedButtonName)
            {
                case "Up":
                    SetKey(ref Key.Up);
                    break;
                case "Down":
                    SetKey(ref Key.Down);
                    break;
                case "Left":
                    SetKey(ref Key.Left);
                    break;
                case "Right":
                    SetKey(ref Key.Right);
                    break;
                case "Shoot":
                    SetKey(ref Key.Shoot);
                    break;
                case "Bomb":
                    SetKey(ref Key.Bomb);
                    break;
                case "Special":
                    SetKey(ref Key.Special);
                    break;
                case "Slow":
                    SetKey(ref Key.Slow);
                    break;
                case "Skip":
                    SetKey(ref Key.Skip);
                    break;
                case "Pause":
                    SetKey(ref Key.Pause);
                    break;
                default:
                    break;
            }

            LastLeft = LeftKey;
            LastRight = RightKey;

            SetBtnText();
        }

        private void SetBtnText()
        {
            var Key = GlobalDataPackage.SettingData.KeyMap;
            // Labels run Left, Right, Up, Down, then Shoot, Bomb, Slow, Skip and Pause, which is
            // not the switch order; the list must hold at least nine entries.
            ButtonTMPList[0].text = Key.Left.ToString();
            ButtonTMPList[1].text = Key.Right.ToString();
            ButtonTMPList[2].text = Key.Up.ToString();
            ButtonTMPList[3].text = Key.Down.ToString();
            ButtonTMPList[4].text = Key.Shoot.ToString();
            ButtonTMPList[5].text = Key.Bomb.ToString();
            ButtonTMPList[6].text = Key.Slow.ToString();
            ButtonTMPList[7].text = Key.Skip.ToString();
            ButtonTMPList[8].text = Key.Pause.ToString();
        }

        private bool SetKey(ref KeyCode key)
        {
            // Checks every KeyCode each frame, skips joystick and mouse codes, and takes the first
            // key that went down this frame.
            foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
            {

                if (!kcode.ToString().Contains("JoystickButton")&&
                    !kcode.ToString().Contains("Mouse") &&
                    Input.GetKeyDown(kcode))
                {

                    // Pressing the current key again changes nothing, plays no sound and returns
                    // false.
                    if (key == kcode) return false;

                    // No swap is made here, so a key already bound to another action stays bound
                    // there as well.
                    key = kcode;
                    SoundManager.Instance.SoundPlay("se_ok00.wav");
                    return true;
                }
            }

            return false;
        }

        public void SetDefault()
        {
            var Key = GlobalDataPackage.SettingData.KeyMap;
            Key.Left = KeyCode.LeftArrow;
            Key.Right = KeyCode.RightArrow;
            Key.Up = KeyCode.UpArrow;
            Key.Down = KeyCode.DownArrow;
            Key.Slow = KeyCode.LeftShift;
            Key.Shoot = KeyCode.Z;
            Key.Bomb = KeyCode.X;
            Key.Special = KeyCode.C;
            Key.Skip = KeyCode.LeftControl;
            Key.Pause = KeyCode.Escape;
        }
        //Quit the config menu
        public void Quit()
        {
            // Saving comes first, before the queued task destroys this menu object.
            GlobalDataPackage.SettingData.Save();

            // The title moves to y 7 and the items to x -1700 while the background fades out, all
            // before the task runs.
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
            // The task turns OnMainMenu back on after Start cleared it. It reactivates the parent
            // before selecting its button and enabling its items, and it destroys this object
            // last. The task is set before WaitToStart(18) is called.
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
