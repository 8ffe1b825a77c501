/*
 * Three story scenes, each overriding Drama to start scripted dialogue at set TimeMain values. The
 * first starts at tick 2. The second starts at tick 60 and lowers the music volume by one per tick
 * while it is above zero. The third stops the music in Start and shows an inspector-assigned story
 * at tick 60.
 */
using Shooting.Planes.BossStory;
using Shooting.Planes.Story;
using StoryData;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting
{
    [SerializeField]
    public class StoryStage01 : BaseStoryStage
    {
        protected override void Drama()
        {
            if (StageData.TimeMain == 2)
            {
                var temp = ObjectManager.Instance.Generate_Story("Story0-1.sry");
                temp.gameObject.AddComponent<StoryActionBeril0_1>();
            }
        }
    }

    [SerializeField]
    public class StoryStage02 : BaseStoryStage
    {
        protected override void Drama()
        {
            //背景音乐减缓
            if (BGMPlayer.Instance.Volume > 0)
            {
                BGMPlayer.Instance.Volume--;
            }

            if (StageData.TimeMain == 60)
            {
                var temp = ObjectManager.Instance.Generate_Story("Story0-2.sry");
                temp.gameObject.AddComponent<StoryActionBeril0_2>();
            }
        }
    }

    [SerializeField]
    public class StoryStage03 : BaseStoryStage
    {
        public BaseStory Story;
        
        private bool nextStoryStarted = false;

        private void Start()
        {
            BGMPlayer.Instance.Stop();
        }

        protected override void Drama()
        {
            if (StageData.TimeMain == 60)
            {
                Story.SData = StoryDataPackage.Load("Story1-2.sry");
                Story.gameObject.SetActive(true);
                Story.MyStart();
            }
            // After tick 60, once StageData.Story is null, the next story is generated. The flag
            // limits it to one start, even though Story stays null afterwards.
            if (StageData.TimeMain > 60 && StageData.Story == null && !nextStoryStarted)
            {
                var temp = ObjectManager.Instance.Generate_Story("Story1-3.sry");
                temp.gameObject.AddComponent<StoryActionBeril1_3>();
                nextStoryStarted = true;
            }
        }
    }
}
