using UnityEngine;
using UnityEngine.SceneManagement;

namespace Shooting
{
    public class MemuTitle : MonoBehaviour
    {
        private bool loadStarted = false;
        // Update is called once per frame
        void Update()
        {
            // loadStarted keeps later presses from starting another load while the scene loads.
            if (!loadStarted && Input.anyKeyDown)
            {
                SceneManager.LoadSceneAsync("BerilMenuMain");
                SoundManager.Instance.SoundPlay("se_ok00");
                loadStarted = true;
            }
        }
    }
}
