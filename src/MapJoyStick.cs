using System;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Pad buttons for each action and the pad's brand. The defaults are the ones
    /// MenuJoyStickConfig.SetDefault restores, which leaves Special unset.
    /// </summary>
    [Serializable]
    public class MapJoyStick
    {
        public JoyStickType Type;
        public KeyCode Shoot = KeyCode.JoystickButton3;
        public KeyCode Bomb = KeyCode.JoystickButton0;
        public KeyCode Special;
        public KeyCode Slow = KeyCode.JoystickButton7;
        public KeyCode Skip = KeyCode.JoystickButton6;
        public KeyCode Pause = KeyCode.JoystickButton11;
    }
}
