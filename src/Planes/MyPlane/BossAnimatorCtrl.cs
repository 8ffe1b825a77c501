/*
 * On each fixed step, sets the Animator flags from the parent boss's horizontal speed: Left below
 * -0.05, Right above 0.05, and neither in between.
 */
using UnityEngine;

namespace Shooting.Planes.MyPlane
{
    public class BossAnimatorCtrl : MonoBehaviour
    {
        public BaseBoss Boss;

        // Use this for initialization
        void Start()
        {
            // Boss comes from the parents at Start, so this component must sit under a BaseBoss.
            Boss = GetComponentInParent<BaseBoss>();

        }


        void FixedUpdate()
        {
            TextureCtrl();
        }

        public virtual void TextureCtrl()
        {

            Animator anim = GetComponent<Animator>();

            anim.SetBool("Right", false);
            anim.SetBool("Left", false);

            if (Boss.Vx < -0.05f)
            {
                anim.SetBool("Left", true);
            }
            else if (Boss.Vx > 0.05f)
            {
                anim.SetBool("Right", true);
            }
        }
    }
}
