// Stand-in for the Unity engine (UnityEngine.EventSystems): not Unity's code. One event system
// always exists: it moves the selection with the arrow keys and sends Submit to the selected button.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is not kept, unlike Unity's BaseEventData, which stores it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } =
            (handler, data) => handler.OnPointerClick((PointerEventData)data);

        /// <summary>Sends the event to every component of target that handles it.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            // Behaviours that are disabled get the event too, because only destruction is checked;
            // Unity skips a Behaviour that is not active and enabled.
            foreach (var c in target.components.ToArray())
                if (c is T handler && !c.destroyed)
                {
                    functor(handler, eventData);
                    handled = true;
                }
            return handled;
        }
    }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        internal GameObject selected;
        public GameObject currentSelectedGameObject => selected;

        /// <summary>
        /// The object that loses the selection gets no OnDeselect, unlike Unity, which sends it
        /// before OnSelect.
        /// </summary>
        public void SetSelectedGameObject(GameObject target)
        {
            if (selected == target) return;
            selected = target;
            if (target == null) return;
            Engine.Print("selected: " + target.name);
            foreach (var handler in target.components.ToArray())
                if (handler is ISelectHandler h) h.OnSelect(new BaseEventData(this));
        }

        internal void Navigate()
        {
            var current = selected == null ? null : selected.GetComponent<Selectable>();
            if (current == null || !current.isActiveAndEnabled) return;
            int dx = (Input.GetKeyDown(KeyCode.RightArrow) ? 1 : 0) - (Input.GetKeyDown(KeyCode.LeftArrow) ? 1 : 0);
            int dy = (Input.GetKeyDown(KeyCode.UpArrow) ? 1 : 0) - (Input.GetKeyDown(KeyCode.DownArrow) ? 1 : 0);
            var next = dy != 0 ? current.FindSelectable(0, dy) : dx != 0 ? current.FindSelectable(dx, 0) : null;
            if (next != null && next.isActiveAndEnabled) next.Select();
            else if (Input.GetButtonDown("Submit") && current is Button button && button.interactable)
                button.onClick.Invoke();
        }
    }

    public enum EventTriggerType { PointerClick, Select }

    /// <summary>
    /// Only Select entries run here because this class handles no pointer events, while Unity's
    /// EventTrigger also runs PointerClick and other entries.
    /// </summary>
    public class EventTrigger : MonoBehaviour, ISelectHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry : IRemappable
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();

            object IRemappable.Remap(Dictionary<object, object> map) =>
                new Entry { eventID = eventID, callback = (TriggerEvent)Engine.Remap(callback, map) };
        }
        public List<Entry> triggers = new List<Entry>();

        public void OnSelect(BaseEventData eventData)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == EventTriggerType.Select) entry.callback.Invoke(eventData);
        }
    }
}
