/*
 * Each physics step samples the Unity input axes, named buttons and a few raw keys into the shared
 * GlobalDataPackage.KClass key state.
 */
using UnityEngine;


namespace Shooting
{
    public class InputCapture : MonoBehaviour
    {

        private void FixedUpdate()
        {
            //控制整个 GlobalDataPackage中 的键控类
            UpdateKeyboard(ref GlobalDataPackage.KClass);

        }
        public void UpdateKeyboard(ref KeyData KClass)
        {
            // Any nonzero axis value counts as pressed, and an axis at zero leaves both of its
            // directions false.
            KClass.ArrowLeft = Input.GetAxis("Horizontal") < 0;
            KClass.ArrowRight = Input.GetAxis("Horizontal") > 0;
            KClass.ArrowUp = Input.GetAxis("Vertical") > 0;
            KClass.ArrowDown = Input.GetAxis("Vertical") < 0;

            KClass.Key_Shift = Input.GetButton("Slow");//低速
            KClass.Key_Z = Input.GetButton("Shoot");//射击
            KClass.Key_X = Input.GetButton("Bomb");//炸弹
            KClass.Key_R = Input.GetKey(KeyCode.R);//Retry
            KClass.Key_C = Input.GetButton("Special");//特性判定框
            KClass.Key_Ctrl = Input.GetButton("Skip");//快进
            KClass.Key_ESC = Input.GetButton("Pause");//暂停
            KClass.Key_plus = Input.GetKey(KeyCode.Equals);
            KClass.Key_minus = Input.GetKey(KeyCode.Minus);
            // Plus is also true while Skip is held, and minus while Slow is held, so those buttons
            // double as the plus and minus keys.
            KClass.Key_plus |= KClass.Key_Ctrl;
            KClass.Key_minus |= KClass.Key_Shift;

        }

    }
}
