using UnityEngine;
using UnityEngine.SceneManagement;

namespace Shooting
{
    /// <summary>
    /// The staff roll that B-9's first clear outside a replay leads to: it records the clear as a
    /// boss's defeat does, saves, and after RollFrames frames returns to the main menu.
    /// </summary>
    public class StaffRoll : MonoBehaviour
    {
        private const int RollFrames = 300;
        private int frames;

        private void Start()
        {
            StageDataPackage data = GlobalDataPackage.PresentStageData;
            if (!data.OnReplay)
            {
                data.ST_History.UpdateHistory(data);
                data.ST_History.ClearTimes++;
            }
            GlobalDataPackage.PData.Save();
        }

        private void Update()
        {
            frames++;
            if (frames == RollFrames)
            {
                SceneManager.LoadScene("MenuMainBXMTutorial");
            }
        }
    }
}
