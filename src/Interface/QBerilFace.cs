using UnityEngine;

namespace Shooting.Interface
{
    /// <summary>
    /// Beril's face on the interface: an expression shown for a number of frames, then the normal face.
    /// </summary>
    public class QBerilFace : MonoBehaviour
    {
        public enum EmotState { Normal, Angry, Loss }

        public static QBerilFace Instance = null;
        public EmotState State;
        private int FramesLeft;

        private void Awake()
        {
            Instance = this;
        }

        public void SetState(EmotState state, int frames)
        {
            State = state;
            FramesLeft = frames;
        }

        private void Update()
        {
            if (FramesLeft > 0 && --FramesLeft == 0)
            {
                State = EmotState.Normal;
            }
        }
    }
}
