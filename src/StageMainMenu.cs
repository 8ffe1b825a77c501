/*
 * Opens the title menu after a delay counted in Update frames. The delay is 150 normally, or 1
 * when a stage is selected or a replay is on, so the menu appears on the first frame. Start also
 * resets speed and pitch and closes any open replay.
 */
using UnityEngine;

namespace Shooting
{
    public class StageMainMenu : MonoBehaviour
    {
        private int time = 0;
        private Vector2 LastMousePos = Vector2.zero;
        private int MenuDelay = 150;
        public GameObject MenuMain;

        private void Start()
        {
            Time.timeScale = 1.0f;
            BGMPlayer.Instance.Pitch = 1.0f;
            BGMPlayer.Instance.ChangeBGMPrefabs("kanonF");
            if (GlobalDataPackage.Rep != null)
            {
                GlobalDataPackage.Rep.CloseRpy();
            }
            
            if (StageSelectData.StageName != string.Empty || ReplayModeData.OnReplay)
            {
                MenuDelay = 1;
            }
        }

        private void Update()
        {
            time++;
            if (time == MenuDelay)
            {
                Instantiate(MenuMain);
            }
        }
    }
}
