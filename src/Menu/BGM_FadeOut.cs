/*
 * Fades the music out by lowering BGMPlayer's volume in a straight line, from its level at Start
 * down to zero over FadeOutTime frames, then destroys its own object.
 */
using UnityEngine;

namespace Shooting.Menu
{
    /// <summary>
    /// Lowers the music to silence over FadeOutTime frames, then goes.
    /// </summary>
    public class BGM_FadeOut : MonoBehaviour
    {
        public int FadeOutTime = 18;
        private int Frame;
        private int StartVolume;

        private void Start()
        {
            StartVolume = BGMPlayer.Instance.Volume;
        }

        private void Update()
        {
            Frame++;
            // Multiplying before dividing keeps the integer steps even: with StartVolume 90 and
            // FadeOutTime 18, frame 9 gives 90 - 810 / 18 = 45.
            BGMPlayer.Instance.Volume = StartVolume - StartVolume * Mathf.Min(Frame, FadeOutTime) / FadeOutTime;
            if (Frame >= FadeOutTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
