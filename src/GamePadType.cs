/*
 * Each frame writes the Type of the joystick map in the global settings, as text, into this
 * object's TextMeshPro component.
 */
using TMPro;
using UnityEngine;

namespace Shooting
{
    public class GamePadType : MonoBehaviour
    {

        TextMeshProUGUI TMP;

        void Awake()
        {
            TMP = GetComponent<TextMeshProUGUI>();

        }

        // Update is called once per frame
        void Update()
        {
            TMP.text = GlobalDataPackage.SettingData.JosStickMap.Type.ToString();
        }
    }
}
