using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer listener added to a UI object. The event system calls the three handlers below, and each
/// passes the event on to the delegate a screen has set, if any.
/// </summary>
public class UI_Event : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void PointerDelegate(PointerEventData eventData, UI_Event ev);

    /// <summary>
    /// Screens assign these with =, so each holds one handler and a later assignment replaces it.
    /// </summary>
    public PointerDelegate onClick;
    public PointerDelegate onEnter;
    public PointerDelegate onExit;

    /// <summary>
    /// Returns the listener already on the component's object, or adds one, so every caller on the
    /// same object shares a single listener.
    /// </summary>
    public static UI_Event Get(Component component)
    {
        UI_Event listener = component.gameObject.GetComponent<UI_Event>();
        if (listener == null)
        {
            listener = component.gameObject.AddComponent<UI_Event>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(eventData, this);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
        {
            onEnter(eventData, this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
        {
            onExit(eventData, this);
        }
    }
}
