using System;
using UnityEngine;

namespace Shooting
{
    /// <summary>
    /// Keyboard keys for each action. The defaults are the ones MenuKeyBoardConfig.SetDefault restores.
    /// </summary>
    [Serializable]
    public class MapKey
    {
        public KeyCode Up = KeyCode.UpArrow;
        public KeyCode Down = KeyCode.DownArrow;
        public KeyCode Left = KeyCode.LeftArrow;
        public KeyCode Right = KeyCode.RightArrow;
        public KeyCode Shoot = KeyCode.Z;
        public KeyCode Bomb = KeyCode.X;
        public KeyCode Special = KeyCode.C;
        public KeyCode Slow = KeyCode.LeftShift;
        public KeyCode Skip = KeyCode.LeftControl;
        public KeyCode Pause = KeyCode.Escape;
    }
}
