/*
 * Each physics step, drives the plane's Animator from its horizontal speed and tints the sprite
 * with the plane's colour. Awake caches the colour manager, and MyPlane must be assigned before
 * FixedUpdate first runs.
 */
using UnityEngine;

namespace Shooting.Planes.MyPlane
{
    public class MyPlaneAnimatorCtrl : MonoBehaviour
    {
        public BaseMyPlane MyPlane;
        public ColorManagerAnima2d ColorManager;

        public MyPlaneAnimatorCtrl()
        {
        }
        // Use this for initialization
        void Awake()
        {
            ColorManager = gameObject.GetComponent<ColorManagerAnima2d>();
        }

        void FixedUpdate()
        {
            TextureCtrl();
            ColorManager.SetColor(MyPlane.UnityColor);
        }
        public virtual void TextureCtrl()
        {
            var Anim = GetComponent<Animator>();

            // Both flags are cleared first so at most one stays set. A speed within ±0.5 leaves
            // both false, which is the idle pose.
            Anim.SetBool("Right", false);
            Anim.SetBool("Left", false);

            if (MyPlane.Vx < -0.5f)
            {
                Anim.SetBool("Left", true);
            }
            else if (MyPlane.Vx > 0.5f)
            {
                Anim.SetBool("Right", true);
            }
        }
    }
}
