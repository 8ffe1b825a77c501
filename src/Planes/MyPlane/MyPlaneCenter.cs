/*
 * Shows the player plane's centre marker: it spins, grows and fades in while slow movement is
 * held, and is hidden at zero scale and transparency otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Planes.MyPlane
{
    public class MyPlaneCenter : BaseObject
    {

        // Use this for initialization
        void Start()
        {
            Init();
            AngularVelocityDegree = -3;
            Transparent = 0;
        }

        void FixedUpdate()
        {
            Ctrl();
            if (MyPlane.SlowMove)
            {
                TransparentVelocity = 80f;
                ScaleVelocity = 0.15f;

            }
            else
            {
                // Zeroing these directly each step snaps the marker hidden as soon as slow
                // movement ends.
                Scale = 0;
                Transparent = 0;
            }

            SetUnityProperty();

            ClearFlags();
        }
    }
}
