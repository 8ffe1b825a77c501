using Host;
using Shooting;
using Shooting.Planes.MyPlane;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// The field as a stage scene sets it up: the managers of the first scene, the interface, the plane
    /// tagged MyPlane started for a new run, and the autopilot. Tick runs one frame and one stage tick.
    /// </summary>
    public static class Field
    {
        public static BaseMyPlane Start(MyPlaneFullName name)
        {
            Game.Start();
            Engine.Build(Prefabs.Managers);
            Engine.Build(() => Prefabs.PlaneManager());
            Engine.Build(Prefabs.Interface);
            new GameObject("InputCapture").AddComponent<InputCapture>();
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
