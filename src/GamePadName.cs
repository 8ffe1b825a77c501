/*
 * Each frame shows the first connected joystick's name in this object's TextMeshPro text; with
 * none connected, the earlier text stays.
 */
using TMPro;
using UnityEngine;

namespace Shooting
{
    public class GamePadName : MonoBehaviour
    {
        TextMeshProUGUI TMP;

        void Awake()
        {
            TMP = GetComponent<TextMeshProUGUI>();
        }

        // Update is called once per frame
        void Update()
        {

            var names = Input.GetJoystickNames();
            if (names != null && names.Length > 0)
            {
                TMP.text = names[0];
            }

        }

    }
}
