using UnityEngine;

namespace Shooting.Planes.Story
{
    /// <summary>
    /// Ends the stage when its story closes, as a boss's defeat ends it: the record is updated
    /// (outside replays) and the stage-clear menu opens.
    /// </summary>
    public class StoryActionEndStage : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<BaseStory>().CloseCall += () =>
            {
                StageDataPackage data = GlobalDataPackage.PresentStageData;
                data.GamePause(false);
                if (!data.OnReplay)
                {
                    data.ST_History.UpdateHistory(data);
                    data.ST_History.ClearTimes++;
                }
                Instantiate(ObjectManager.Instance.GameSetMenu);
            };
        }
    }
}
