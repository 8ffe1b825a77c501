using UnityEngine;
using UnityEngine.SceneManagement;

namespace Shooting.Planes.Story
{
    /// <summary>
    /// When the first part of the prologue closes, its second part follows.
    /// </summary>
    public class StoryActionBeril0_1 : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<BaseStory>().CloseCall += () => SceneManager.LoadScene("StoryStage02");
        }
    }
}
