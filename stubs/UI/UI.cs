// Stand-in for the Unity engine's UI (UnityEngine.UI): not Unity's code. Nothing is drawn; the
// selected Selectable moves along its navigation, or in the order the selectables were made.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public struct Navigation : IRemappable
    {
        public enum Mode { Automatic, Explicit }
        public Mode mode;
        public Selectable selectOnUp, selectOnDown;

        object IRemappable.Remap(Dictionary<object, object> map) => new Navigation
        {
            mode = mode,
            selectOnUp = (Selectable)Engine.Remap(selectOnUp, map),
            selectOnDown = (Selectable)Engine.Remap(selectOnDown, map),
        };
    }

    public struct ColorBlock
    {
        public Color disabledColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
        public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };

        public void Select() => EventSystem.current.SetSelectedGameObject(gameObject);

        // dx, dy: -1 or 1 for left/right or down/up.
        internal Selectable FindSelectable(int dx, int dy)
        {
            var nav = navigation;
            // Explicit navigation here has only up and down targets, so a left or right move gives
            // null; Unity's Navigation also keeps selectOnLeft and selectOnRight.
            if (nav.mode == Navigation.Mode.Explicit)
                return dy > 0 ? nav.selectOnUp : dy < 0 ? nav.selectOnDown : null;
            var list = Engine.Live<Selectable>().Where(s => s == this || (s.interactable && s.isActiveAndEnabled)).ToList();
            int i = list.IndexOf(this) + (dy > 0 || dx < 0 ? -1 : 1);
            return i >= 0 && i < list.Count ? list[i] : null;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }

        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
