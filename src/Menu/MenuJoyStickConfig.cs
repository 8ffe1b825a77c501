/*
 * Lets the player rebind gamepad buttons and pick a stick type in a config menu. Start offsets the
 * menu items from their layout positions and selects the second one. Each Update reads
 * SelectedButtonName, captures a newly pressed joystick button into that action, swapping it with
 * whichever action held it, and then redraws the labels from the shared setting data. Quit saves
 * the settings, sends the items and title away, fades the background and queues a task that
 * restores the parent menu.
 */
namespace Shooting.Menu
{
    using System;
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class MenuJoyStickConfig : BaseMenu
    {
        public bool LastLeft;
        public bool LastRight;
        public GameObject BG;
        public GameObject Title;
        public List<TextMeshProUGUI> ButtonTMPList;

        public string SelectedButtonName { get; set; }

        // Use this for initialization
        void Start ()
        {
            MenuMainBXMTutorial.OnMainMenu = false;

            this.SetParentInterface();
            // Each item starts further left than the one before: item 0 by 400, item 1 by 500,
            // item 2 by 600. DestPoint keeps each item's laid-out position.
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
                // The guard keeps index 1 from being read when fewer than two items exist.
                this.MenuItemObjList[1].GetComponent<Button>().Select();
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Left and right are compared against the previous frame's values, so holding the axis
            // changes the stick type only once.
            var LeftKey = Input.GetAxis("Horizontal") < 0f;
            var RightKey = Input.GetAxis("Horizontal") > 0f;

            var Pad = GlobalDataPackage.SettingData.JosStickMap;
            switch (SelectedButtonName)
            {
                case "Shoot":
                    SetJoyStickBotton(ref Pad.Shoot);
                    break;
                case "Bomb":
                    SetJoyStickBotton(ref Pad.Bomb);
                    break;
                case "Special":
                    SetJoyStickBotton(ref Pad.Special);
                    break;
                case "Slow":
                    SetJoyStickBotton(ref Pad.Slow);
                    break;
                case "Skip":
                    SetJoyStickBotton(ref Pad.Skip);
                    break;
                case "Pause":
                    SetJoyStickBotton(ref Pad.Pause);
                    break;
                case "Type":
                    if (LeftKey && !LastLeft)
                    {
                        SoundManager.Instance.SoundPlay("se_ok00.wav");
                        // Decrementing and then clamping keeps the type within 0 to 2; at 0,
                        // pressing left gives -1, which is clamped back to 0.
                        GlobalDataPackage.SettingData.JosStickMap.Type--;
                        GlobalDataPackage.SettingData.JosStickMap.Type = (JoyStickType)Mathf.Clamp((int)GlobalDataPackage.SettingData.JosStickMap.Type, 0, 2);
                    }
                    if (RightKey && !LastRight)
                    {
                        SoundManager.Instance.SoundPlay("se_ok00.wav");
                        GlobalDataPackage.SettingData.JosStickMap.Type++;
                        GlobalDataPackage.SettingData.JosStickMap.Type = (JoyStickType)Mathf.Clamp((int)GlobalDataPackage.SettingData.JosStickMap.Type, 0, 2);
                    }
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
            var Pad = GlobalDataPackage.SettingData.JosStickMap;
            // Removing the JoystickButton prefix turns a value such as JoystickButton3 into the
            // label 3.
            ButtonTMPList[0].text = Pad.Shoot.ToString().Replace("JoystickButton", string.Empty);
            ButtonTMPList[1].text = Pad.Bomb.ToString().Replace("JoystickButton", string.Empty);
            ButtonTMPList[2].text = Pad.Slow.ToString().Replace("JoystickButton", string.Empty);
            ButtonTMPList[3].text = Pad.Skip.ToString().Replace("JoystickButton", string.Empty);
            ButtonTMPList[4].text = Pad.Pause.ToString().Replace("JoystickButton", string.Empty);
        }

        private bool SetJoyStickBotton(ref KeyCode JoyStickButton) {

            var Pad = GlobalDataPackage.SettingData.JosStickMap;
            // Scans every KeyCode each frame and acts on the first one whose name contains
            // JoystickButton and that went down this frame.
            foreach (KeyCode kcode in Enum.GetValues(typeof(KeyCode)))
            {

                if (kcode.ToString().Contains("JoystickButton") && Input.GetKeyDown(kcode))
                {

                    // Pressing the button that is already bound changes nothing, plays no sound
                    // and returns false.
                    if (JoyStickButton == kcode) return false;

                    // Any action already holding the pressed button takes the selected action's
                    // old button. Example: Shoot is JoystickButton3 and Bomb is JoystickButton0;
                    // selecting Shoot and pressing 0 swaps them, so Bomb becomes 3 and Shoot
                    // becomes 0. When the selected field is passed as both arguments no swap
                    // happens, because the early return has already ruled out equality.
                    InverseJoyStickBotton(ref Pad.Shoot,ref JoyStickButton,kcode);
                    InverseJoyStickBotton(ref Pad.Bomb, ref JoyStickButton, kcode);
                    InverseJoyStickBotton(ref Pad.Special, ref JoyStickButton, kcode);
                    InverseJoyStickBotton(ref Pad.Slow, ref JoyStickButton, kcode);
                    InverseJoyStickBotton(ref Pad.Skip, ref JoyStickButton, kcode);
                    InverseJoyStickBotton(ref Pad.Pause, ref JoyStickButton, kcode);

                    JoyStickButton = kcode;

                    SoundManager.Instance.SoundPlay("se_ok00.wav");
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Swaps the two referenced fields only when the first one holds the pressed button;
        /// otherwise both stay as they are.
        /// </summary>
        private void InverseJoyStickBotton(ref KeyCode JoyStickButton1,ref KeyCode JoyStickButton2, KeyCode JoyStickButtonTemp)
        {
            if (JoyStickButton1 == JoyStickButtonTemp)
            {
                var TempKey = JoyStickButton1;
                JoyStickButton1 = JoyStickButton2;
                JoyStickButton2 = TempKey;
            }
        }


        public void SetDefault()
        {
            var Pad = GlobalDataPackage.SettingData.JosStickMap;
            Pad.Shoot = KeyCode.JoystickButton3;
            Pad.Bomb = KeyCode.JoystickButton0;
            Pad.Slow = KeyCode.JoystickButton7;
            Pad.Skip = KeyCode.JoystickButton6;
            Pad.Pause = KeyCode.JoystickButton11;
        }
        //Quit the config menu
        public void Quit()
        {
            // Settings are saved first, before the queued task destroys this menu object.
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
            // The task turns OnMainMenu back on after Start cleared it. It reactivates the parent
            // menu before selecting its button and enabling its items, and it destroys this object
            // last. The task is assigned before WaitToStart(18) is called.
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
