/*
 * Spins the object one full turn about its x axis over flipTime frames when StartFlip is called,
 * then snaps its rotation back to zero.
 */
namespace Shooting.Menu
{
    using UnityEngine;

    public class Flip : MonoBehaviour {

        public int flipTime = 10;
        private int Time = 0;
        private int framesLeft = 0;
        void Update()
        {
            this.Time++;
            if (framesLeft > 0)
            {
                framesLeft--;
                transform.Rotate(new Vector3(360f / flipTime, 0, 0));
            }
            else
            {
                transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        public void StartFlip()
        {
            // Calls made before the first Update are ignored.
            if (Time == 0)
            {
                return;
            }
            framesLeft = flipTime;
        }

    }
}
