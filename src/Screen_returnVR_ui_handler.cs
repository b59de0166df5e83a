/*
 * Wires one button's click, through UI_Event, to UIManager.instance.HideReturnUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Screen_returnVR_ui_handler : MonoBehaviour
{
    public Button mBtn_ReturnVR;

    void Start()
    {
        UI_Event e = UI_Event.Get(mBtn_ReturnVR);
        e.onClick = Click_Return_VR;
    }
    
    void Click_Return_VR (PointerEventData eventData, UI_Event ev)
    {
        UIManager.instance.HideReturnUI();
    }
}
