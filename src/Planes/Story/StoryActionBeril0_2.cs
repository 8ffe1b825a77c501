using UnityEngine;
using UnityEngine.SceneManagement;

namespace Shooting.Planes.Story
{
    /// <summary>
    /// When the prologue closes, Beril's run begins: a new run of the stage "STG" on Hard, with a
    /// new recording, and Beril's plane kept across the load.
    /// </summary>
    public class StoryActionBeril0_2 : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<BaseStory>().CloseCall += () =>
            {
                if (GlobalDataPackage.Rep == null)
                {
                    GlobalDataPackage.Rep = new Replay();
                }
                GlobalDataPackage.Rep.CreatRpy();
                StageDataPackage data = new StageDataPackage();
                data.Init();
                data.Difficulty = DifficultLevel.Hard;
                data.MyPlane = MyPlaneManager.Instance.GenerateMyPlane(MyPlaneFullName.Beril);
                DontDestroyOnLoad(data.MyPlane.gameObject);
                GlobalDataPackage.PresentStageData = data;
                data.SetReplayInfo("STG");
                SceneManager.LoadScene("STG");
            };
        }
    }
}
