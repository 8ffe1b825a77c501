// Stand-in for TextMeshPro (TMPro): not its code. Nothing is drawn; a text that changes is printed.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        [SerializeField] string current = "";
        public string text
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                if (!gameObject.isPrefab && !Engine.Building) Engine.Print($"text {name}: {value}");
            }
        }
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
