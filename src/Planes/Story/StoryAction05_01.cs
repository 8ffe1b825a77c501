using UnityEngine;

namespace Shooting.Planes.Story
{
    /// <summary>
    /// The talk before the Frenio fight: the boss cannot be hit until the story closes.
    /// </summary>
    public class StoryAction05_01 : MonoBehaviour
    {
        private void Awake()
        {
            BaseBoss boss = GlobalDataPackage.PresentStageData.Boss;
            if (boss == null)
            {
                return;
            }
            boss.HitEnabled = false;
            GetComponent<BaseStory>().CloseCall += () => boss.HitEnabled = true;
        }
    }
}
