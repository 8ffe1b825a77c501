/*
 * Runs the leaderboard chooser opened from the main menu. On wake it clears the main-menu flag,
 * sends the game title's alpha to 0, blurs the background and slides its buttons into a column. It
 * then either opens a child score menu or, on Pause/Cancel, slides its buttons away and, after
 * WaitToStart(18), restores the main menu and destroys itself. Each child gets this object as
 * ParentMenu and this menu is deactivated, so returning depends on the child reactivating
 * ParentMenu, as the leaderboard menus here do on cancel.
 */
using Barrage;
using UnityEngine;
using UnityEngine.UI;
namespace Shooting.Menu
{
    public class MenuLeaderBoardSelect : BaseMenu
    {
        public GameObject LeaderBoardMenu;
        public GameObject PlayerDataMenu;
        private ColorLerp GameTitle;
        private TitleBlurCtrl Background;
        private void Awake()
        {
            MenuMainBXMTutorial.OnMainMenu = false;
            GameTitle = GameObject.FindWithTag("GameTitle").GetComponent<ColorLerp>();
            GameTitle.DestAlpha = 0;

            Background = GameObject.FindWithTag("BlurablePlane").GetComponent<TitleBlurCtrl>();
            Background.OnBlur = true;

            SetParentInterface();
            // Each button starts 50 further right and 55 lower than the one before and slides left
            // to x 0 at its own height: button 0 goes from (200, 0) to (0, 0), button 1 from (250,
            // -55) to (0, -55).
            float spacingX = 200;
            float spacingY = 0;

            for (int i = 0; i < MenuItemObjList.Count; i++)
            {
                MenuItemObjList[i].GetComponent<RectTransform>().localPosition = new Vector3(spacingX, spacingY);
                MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint = new Vector2(0, spacingY);
                spacingX += 50;
                spacingY -= 55;
                // The modulo cycles the button sounds through the first eight SoundNames entries.
                MenuItemObjList[i].GetComponent<MenuSoundPlay>().SoundName = SoundNames[i % 8];
            }
            if (MenuItemObjList.Count > 0)
            {
                MenuItemObjList[0].GetComponent<Button>().Select();
            }
        }

        private void Update()
        {
            if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel"))
            {
                Shooting.SoundManager.Instance.SoundPlay("se_cancel00.wav");
                DisableMenuItems();
                for (int i = 0; i < MenuItemObjList.Count; i++)
                {
                    // Every button's target becomes y 700, which sends the buttons away while the
                    // delay runs.
                    MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint.y = 700;
                }
                // The delayed task undoes each change Awake made to the flag, title and blur, then
                // hands focus back to the parent button before destroying this menu.
                Task = new DelayTask(() =>
                {
                    MenuMainBXMTutorial.OnMainMenu = true;
                    GameTitle.DestAlpha = 1;
                    Background.OnBlur = false;
                    ParentMenu.SetActive(true);
                    ParentButton.GetComponent<Button>().Select();
                    ParentMenu.GetComponent<BaseMenu>().EnableMenuItems();
                    Destroy(gameObject);
                });
                WaitToStart(18);
            }
        }
        /// <summary>
        /// Opens PlayerDataMenu after the delay, linked back here with the first button as the one
        /// to reselect on return; this menu is only deactivated, so its state survives.
        /// </summary>
        public void LocalScore()
        {
            DisableMenuItems();
            Task = new DelayTask(() =>
            {
                GameObject menu = Instantiate(PlayerDataMenu);     
                menu.GetComponent<BaseMenu>().ParentMenu = gameObject;
                menu.GetComponent<BaseMenu>().ParentButton = MenuItemObjList[0];
                gameObject.SetActive(false);            
            });
            WaitToStart(18);
        }
        /// <summary>
        /// Works like LocalScore but opens LeaderBoardMenu and reselects the second button on
        /// return.
        /// </summary>
        public void GlobalScore()
        {
            
            DisableMenuItems();           
            Task = new DelayTask(() =>
            {
                GameObject menu = Instantiate(LeaderBoardMenu);
                menu.GetComponent<BaseMenu>().ParentMenu = gameObject;
                menu.GetComponent<BaseMenu>().ParentButton = MenuItemObjList[1];
                gameObject.SetActive(false);
            });
            WaitToStart(18);
            
        }
    }
}
