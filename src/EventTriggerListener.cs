using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sends a pointer click on its object to onClick, which gets the clicked GameObject.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler {

    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject);
    }
}
