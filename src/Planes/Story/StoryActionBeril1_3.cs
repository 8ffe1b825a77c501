using UnityEngine;
using UnityEngine.SceneManagement;

namespace Shooting.Planes.Story
{
    /// <summary>
    /// When the story after the first stage closes, the scene before the Touhou battle follows.
    /// </summary>
    public class StoryActionBeril1_3 : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<BaseStory>().CloseCall += () => SceneManager.LoadScene("StoryStageTouhouCG");
        }
    }
}
