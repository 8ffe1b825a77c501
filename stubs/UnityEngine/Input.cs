// Stand-in for the Unity engine (UnityEngine.Input, KeyCode): not Unity's code. The host says which
// keys are held on each frame; virtual buttons and axes follow a fixed table, as Unity's Input
// Manager would be set up for this game.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Members are numbered in order from None at 0, unlike Unity's KeyCode, whose values follow
    /// character codes (A is 97), so casting a KeyCode to or from int gives other numbers here.
    /// </summary>
    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        LeftShift, RightShift, LeftControl, RightControl,
        Escape, Return, Space, Equals, Minus, Backspace, Tab,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    public static class Input
    {
        static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
        {
            ["Shoot"] = new[] { KeyCode.Z, KeyCode.JoystickButton3 },
            ["Bomb"] = new[] { KeyCode.X, KeyCode.JoystickButton0 },
            ["Slow"] = new[] { KeyCode.LeftShift, KeyCode.JoystickButton7 },
            ["Special"] = new[] { KeyCode.C },
            ["Skip"] = new[] { KeyCode.LeftControl, KeyCode.JoystickButton6 },
            ["Pause"] = new[] { KeyCode.Escape, KeyCode.JoystickButton11 },
            ["Submit"] = new[] { KeyCode.Z, KeyCode.Return },
            ["Cancel"] = new[] { KeyCode.X, KeyCode.Escape },
        };
        static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> axes = new Dictionary<string, (KeyCode, KeyCode)>
        {
            ["Horizontal"] = (KeyCode.LeftArrow, KeyCode.RightArrow),
            ["Vertical"] = (KeyCode.DownArrow, KeyCode.UpArrow),
        };
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        /// <summary>The pads the host reports as connected.</summary>
        public static string[] JoystickNames = new string[0];

        internal static void Sample(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool anyKeyDown => held.Any(k => !before.Contains(k));

        static KeyCode[] Button(string name) =>
            buttons.TryGetValue(name, out var keys) ? keys : throw new ArgumentException("Input Button " + name + " is not setup.");
        public static bool GetButton(string name) => Button(name).Any(GetKey);
        public static bool GetButtonDown(string name) => Button(name).Any(GetKeyDown) && !Button(name).Any(k => before.Contains(k));
        public static bool GetButtonUp(string name) => Button(name).Any(GetKeyUp) && !Button(name).Any(GetKey);

        public static float GetAxisRaw(string name)
        {
            if (!axes.TryGetValue(name, out var axis)) throw new ArgumentException("Input Axis " + name + " is not setup.");
            return (GetKey(axis.positive) ? 1 : 0) - (GetKey(axis.negative) ? 1 : 0);
        }
        /// <summary>
        /// Returns the raw -1, 0 or 1 at once, unlike Unity, whose GetAxis eases keyboard input
        /// toward that value over several frames.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);
        public static string[] GetJoystickNames() => JoystickNames;
    }
}
