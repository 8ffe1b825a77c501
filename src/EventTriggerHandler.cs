/*
 * Wires a pointer-click handler onto a button at startup and points a canvas at an interface
 * camera. EventTriggerHandler adds a PointerClick entry to the EventTrigger on its Button's
 * object, and that entry's callback logs a message. FindEventCam, on Awake, gives its Canvas the
 * camera named CameraInterface, or the last camera found if none has that name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(EventTrigger))]
public class EventTriggerHandler : MonoBehaviour {
    // Use this for initialization
    void Start () {
        Button myButton = GetComponent<Button>();

        EventTrigger trigger = myButton.gameObject.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener((eventData) => { OnClick(eventData); });
        trigger.triggers.Add(entry);
    }

    private void OnClick(BaseEventData pointData) // EventTrigger's event type.
    {
        Debug.Log("Button Clicked. EventTrigger..");
    }

    private void OnMouseEnter(BaseEventData pointData) // EventTrigger's event type.
    {
        Debug.Log("Button Enter. EventTrigger..");
    }


}

public class FindEventCam : MonoBehaviour
{
    void Awake()
    {
        Camera[] cams;

        cams = FindObjectsOfType<Camera>();

        // If several cameras share that name, the last match in the array is the one kept.
        for (int i = 0; i < cams.Length; i++)
        {
            if (cams[i].name == "CameraInterface")
            {
                this.GetComponent<Canvas>().worldCamera = cams[i];
            }
        }
        if (this.GetComponent<Canvas>().worldCamera == null)
        {
            this.GetComponent<Canvas>().worldCamera = cams[cams.Length - 1];
        }
    }
}
