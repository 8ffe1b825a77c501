/*
 * Drives the title menu. Awake slides the buttons in from the left into a column and focuses the
 * first one. Each handler disables the menu, queues its action as a DelayTask and starts it with
 * WaitToStart(18); the actions start the stage, open the replay menu as a child, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace Shooting.Menu
{
    public class MenuMain : BaseMenu
    {
        public GameObject ReplayMenu;
        public GameObject InterfaceFadeOut;
        private void Awake()
        {
            float spacingX = -400;
            float spacingY = 0;

            for (int i=0;i< MenuItemObjList.Count; i++)
            {
                // Button i starts at (-400 - 200i, -100i) and heads to (0, -50(i+1)), because
                // spacingY is lowered before the target is set: button 0 goes from (-400, 0) to
                // (0, -50), button 1 from (-600, -100) to (0, -100).
                MenuItemObjList[i].GetComponent<RectTransform>().localPosition = new Vector3(spacingX, spacingY*2);
                spacingY -= 50;
                spacingX -= 200;

                MenuItemObjList[i].GetComponent<MoveToPoint>().DestPoint = new Vector2(0, spacingY);
                MenuItemObjList[i].GetComponent<MenuSoundPlay>().SoundName = SoundNames[i % 8];
            }
            if(MenuItemObjList.Count > 0)
            {
                MenuItemObjList[0].GetComponent<Button>().Select();
            }
        }
        public void StartStageOne()
        {
            DisableMenuItems();
            Task = new DelayTask(() =>
            {
                // A replay left over from an earlier run is closed before a fresh one is created.
                if(GlobalDataPackage.Rep == null)
                {
                    GlobalDataPackage.Rep = new Replay();
                }
                else
                {
                    GlobalDataPackage.Rep.CloseRpy();
                }
                GlobalDataPackage.Rep.CreatRpy();
                StageDataPackage stageData = new StageDataPackage();
                stageData.Init();
                stageData.Difficulty = DifficultLevel.Ultra;

                stageData.MyPlane = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.AyaA);
                // The plane is made before the STG scene loads, so it must be kept alive across
                // the load.
                DontDestroyOnLoad(stageData.MyPlane.gameObject);
                GlobalDataPackage.PresentStageData = stageData;
                GlobalDataPackage.PresentStageData.SetReplayInfo("STG");
                // The load is asynchronous; the stage data stored above is how the STG scene
                // receives its setup.
                SceneManager.LoadSceneAsync("STG");
                BGMPlayer.Instance.Stop();
            });
            WaitToStart(18);
            // The fade-out is created at once, not after the delay, so it plays during the wait.
            Instantiate(this.InterfaceFadeOut); 
        }
        public void Replay()
        {
            DisableMenuItems();
            Task = new DelayTask(() =>
            {
                GameObject menu = Instantiate(ReplayMenu);
                menu.GetComponent<MenuReplayLoad>().ParentMenu = gameObject;
                // Returning from the replay menu reselects the second button.
                menu.GetComponent<MenuReplayLoad>().ParentButton = MenuItemObjList[1];
                gameObject.SetActive(false);
            });
            WaitToStart(18);
        }
        public void Exit()
        {
            DisableMenuItems();
            Task = new DelayTask(() =>
            {
                // Application.Quit has no effect when running inside the Unity editor.
                Application.Quit();
            });
            WaitToStart(18);
        }
    }
}
