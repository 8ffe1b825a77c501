namespace Shooting
{
    /// <summary>
    /// A scene that only tells a story, on the stage clock (Drama): no plane, boss, autopilot or
    /// replay.
    /// </summary>
    public class BaseStoryStage : Stage
    {
        private void Awake()
        {
            if (GlobalDataPackage.PresentStageData == null)
            {
                GlobalDataPackage.PresentStageData = new StageDataPackage();
                GlobalDataPackage.PresentStageData.Init();
            }
            StageData = GlobalDataPackage.PresentStageData;
            StageData.TimeMain = 0;
            StageData.GameUnPause();
            StageName = GetType().Name;
            StageData.CurrentStageName = StageName;
            ObjectManager.Instance.GenerateCathe();
            if (GlobalDataPackage.Rep != null)
            {
                GlobalDataPackage.Rep.CloseRpy();
            }
        }
    }
}
