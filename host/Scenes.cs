using Shooting;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scenes a Unity project would hold, built in code: their objects, components and fields.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Title", Title);
        }

        // The first scene: the managers that live through every scene, the input and the title.
        static void Title()
        {
            // Woken at once, so the plane prefabs below find their sprites.
            Engine.Build(Prefabs.Managers);
            Prefabs.PlaneManager();
            new GameObject("InputCapture").AddComponent<InputCapture>();
            new GameObject("Title").AddComponent<MemuTitle>();
        }
    }
}
