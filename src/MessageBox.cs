using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// With no desktop to show a dialog on, a message is reported as an error in the log.
    /// </summary>
    public static class MessageBox
    {
        public static void Show(string text)
        {
            Debug.LogError(text);
        }

        public static void Show(string text, string caption)
        {
            Debug.LogError(caption + ": " + text);
        }
    }
}
