using UnityEngine.SceneManagement;

namespace Shooting.Planes.Effect
{
    /// <summary>
    /// Ends the stage: the interface fades out over 60 ticks, then the scene NextState loads (the
    /// main menu when null). With NextInit the next scene starts a new run.
    /// </summary>
    public class EndStage : BaseObject
    {
        public string NextState;
        public bool NextInit;

        public override void Init()
        {
            base.Init();
            LifeTime = 60;
            UnRemoveable = true;
        }

        public override void Ctrl()
        {
            base.Ctrl();
            StageData.InterfaceTrans = 255 * (LifeTime - Time) / LifeTime;
            if (Time < LifeTime)
            {
                return;
            }
            if (NextInit)
            {
                GlobalDataPackage.PresentStageData = null;
            }
            SceneManager.LoadScene(NextState ?? "MenuMainBXMTutorial");
        }
    }
}
