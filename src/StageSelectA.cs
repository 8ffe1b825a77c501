/*
 * Restores normal speed and music pitch on entering stage select, and closes any open replay.
 */
using UnityEngine;

namespace Shooting
{
    public class StageSelectA : MonoBehaviour
    {
        private void Start()
        {
            Time.timeScale = 1.0f;
            BGMPlayer.Instance.Pitch = 1.0f;
            if (GlobalDataPackage.Rep != null)
            {
                GlobalDataPackage.Rep.CloseRpy();
            }
        }
    }
}
