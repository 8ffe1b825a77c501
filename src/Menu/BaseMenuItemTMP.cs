using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shooting.Menu
{
    /// <summary>
    /// A menu item with a TMP label whose button, when clicked, runs Task.
    /// </summary>
    public class BaseMenuItemTMP : MonoBehaviour
    {
        public BaseMenu.DelayTask Task;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                if (Task != null)
                {
                    Task();
                }
            });
        }

        public void SetText(string text)
        {
            GetComponentInChildren<TMP_Text>().text = text;
        }
    }
}
