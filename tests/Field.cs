using Host;
using Shooting;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// The field as a stage scene sets it up: the first scene's managers, the interface, the plane
    /// tagged MyPlane started for a new run, and the autopilot. Tick runs one frame and one stage tick.
    /// </summary>
    public static class Field
    {
        public static BaseMyPlane Start(MyPlaneFullName name)
        {
            Game.Start();
            Engine.LoadScene("Title");
            Engine.Build(Prefabs.Interface);
            MyPlaneManager.Instance.GenerateMyPlane(name);
            var data = new StageDataPackage();
            data.Init();
            GlobalDataPackage.PresentStageData = data;
            GlobalDataPackage.CtrlMode = AICtrlMode.PressCBerilCtrl;
            data.GameUnPause();
            ObjectManager.Instance.GenerateCathe();
            data.AI = Object.Instantiate(ObjectManager.Instance.BaseObject).AddComponent<AutoPlane>();
            data.MyPlane = GameObject.FindGameObjectWithTag("MyPlane").GetComponent<BaseMyPlane>();
            data.MyPlane.ParaInit();
            data.MyPlane.MyStart();
            return data.MyPlane;
        }

        public static void Tick(int ticks, params KeyCode[] keys)
        {
            for (int i = 0; i < ticks; i++)
            {
                Engine.RunFrame(keys);
                GlobalDataPackage.PresentStageData.UpdateData();
            }
        }
    }
}
