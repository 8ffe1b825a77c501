using UnityEngine;
using UnityEngine.SceneManagement;

namespace Shooting
{
    public class MemuTitle : MonoBehaviour
    {
        private bool flag = false;
        // Update is called once per frame
        void Update()
        {
            // The flag keeps later presses from starting another load while the scene loads.
            if (!flag && Input.anyKeyDown)
            {
                SceneManager.LoadSceneAsync("BerilMenuMain");
                SoundManager.Instance.SoundPlay("se_ok00");
                flag = true;
            }
        }
    }
}
