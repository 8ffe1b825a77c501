// Stand-in for the Unity engine (Debug, Application, Time, SceneManager): not Unity's code.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
        public static void LogError(object message) => Engine.Print("error: " + message);
        public static void LogException(Exception exception) => Engine.Print("exception: " + exception);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void Quit()
        {
            Engine.Print("quit");
            Engine.QuitRequested = true;
        }
    }

    public enum CursorLockMode { Locked }

    /// <summary>The mouse cursor: there is none here, so these are plain values.</summary>
    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Time
    {
        /// <summary>How many FixedUpdate steps run per frame, accumulated.</summary>
        public static float timeScale = 1;
    }

    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
            return new AsyncOperation();
        }
    }
}
