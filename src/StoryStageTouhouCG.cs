/*
 * At stage time 240 exactly, generates the story object from TouhouStory2.sry and activates it; at
 * any other time Drama does nothing.
 */
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// 东方标题动画播放后播放cg剧情
    /// </summary>
    [SerializeField]
    public class StoryStageTouhouCG
        : BaseStoryStage
    {
        protected override void Drama()
        {
            if (StageData.TimeMain == 240)
            {
                var _bossAppear = ObjectManager.Instance.Generate_Story("TouhouStory2.sry");//东方B战前CG
                _bossAppear.gameObject.SetActive(true);
            }
        }
    }
}
