/*
 * Room screen built on ScreenHandlerUI5. AddListener extends the base wiring with a start button,
 * and both its click and LoadGame hide that button and show mHub. OnLocker shows mLocker.
 * WaitAndLoadGame clears the status text after the given delay and loads the scene named
 * "newlevel".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class Screen_room_ui_handler : ScreenHandlerUI5 
{
    public Text statusText;
    public Button mBtnStart;
    public GameObject mHub;

    public GameObject mLocker;
    // Use this for initialization
    void Start () 
    {
    }
    
    public override void AddListener()
    {
        // The base wiring runs first, so the base class keeps its handlers and this adds only the
        // start button.
        base.AddListener();
        
        UI_Event e = UI_Event.Get(mBtnStart);
        e.onClick = OnClick_Start;
    }

    void OnClick_Start(PointerEventData eventData, UI_Event ev)
    {
        mBtnStart.gameObject.SetActive(false);
        mHub.gameObject.SetActive(true);
    }

    public void ShowGameEndMenu()
    {
    }
  
    public void LoadGame()
    {
        mBtnStart.gameObject.SetActive(false);
        mHub.gameObject.SetActive(true);

        Debug.LogError("---LoadGame!!-----");
    }

    IEnumerator WaitAndLoadGame(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        statusText.text = string.Empty;
        UnityEngine.SceneManagement.SceneManager.LoadScene("newlevel");
    }


    public void OnLocker()
    {
        mLocker.gameObject.SetActive(true);
    }

}
