using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Shooting.Menu
{
    /// <summary>
    /// Base of the menus: a list of item buttons, and an action (Task) run a number of frames after
    /// an item is chosen, so the menu can leave first. Frames are counted, not time, so it works
    /// while the game is paused.
    /// </summary>
    public class BaseMenu : MonoBehaviour
    {
        public delegate void DelayTask();

        public DelayTask Task;
        public List<GameObject> MenuItemObjList = new List<GameObject>();
        /// <summary>Sounds of the items when selected, the i-th item taking entry i % 8.</summary>
        public string[] SoundNames = new string[8];
        public GameObject MenuTitle;
        /// <summary>The canvas the menu was put under.</summary>
        public GameObject MenuCanvas;
        /// <summary>The menu that opened this one, shown again when it closes.</summary>
        public GameObject ParentMenu;
        /// <summary>The item of the parent menu selected again when this one closes.</summary>
        public GameObject ParentButton;
        /// <summary>The item of this menu selected last.</summary>
        public GameObject LastSelectObject;
        public GameObject SelectedItem;
        /// <summary>True from an item being chosen until the items are enabled again.</summary>
        public bool OnMenuSelect;

        /// <summary>Puts the menu under the scene's canvas, where the interface is drawn.</summary>
        public void SetParentInterface()
        {
            Canvas[] canvases = FindObjectsOfType<Canvas>();
            if (canvases.Length == 0)
            {
                MenuCanvas = gameObject;
                return;
            }
            MenuCanvas = canvases[0].gameObject;
            transform.SetParent(MenuCanvas.transform, false);
        }

        public void DisableMenuItems()
        {
            OnMenuSelect = true;
            foreach (GameObject item in MenuItemObjList)
            {
                item.GetComponent<Button>().interactable = false;
            }
        }

        public virtual void EnableMenuItems()
        {
            OnMenuSelect = false;
            foreach (GameObject item in MenuItemObjList)
            {
                item.GetComponent<Button>().interactable = true;
            }
        }

        /// <summary>Leaves for the menu that opened this one, selecting its item again.</summary>
        protected void Close()
        {
            DisableMenuItems();
            Task = () =>
            {
                ParentMenu.SetActive(true);
                ParentButton.GetComponent<Button>().Select();
                ParentMenu.GetComponent<BaseMenu>().EnableMenuItems();
                Destroy(gameObject);
            };
            WaitToStart(18);
        }

        /// <summary>Runs Task after the given number of frames.</summary>
        public void WaitToStart(int frames)
        {
            StartCoroutine(WaitFrames(frames));
        }

        private IEnumerator WaitFrames(int frames)
        {
            while (frames-- > 0)
            {
                yield return null;
            }
            if (Task != null)
            {
                Task();
            }
        }

        private void LateUpdate()
        {
            GameObject selected = EventSystem.current.currentSelectedGameObject;
            if (selected != null && MenuItemObjList.Contains(selected))
            {
                LastSelectObject = selected;
            }
        }
    }
}
