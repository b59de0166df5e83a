/*
 * Shows on-screen debug text chosen by Constants flags: a frame-rate average and, when speed
 * debugging is on, the player's roll targets and roll value. Both refresh on a shared 0.3-second
 * window counted down in timeleft. Start also registers the component with ObjMsgCenter, and
 * messages from there reach InfoUpdate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_FPS : MonoBehaviour , IObserver
{
    public Text mTxtFps;
    public Text mTxtDebugInfo;
    private float updateInterval = 0.3f;
    private float accum = 0;
    private float frames = 0;
    private float timeleft;
    private ObjMsgCenter msgCenter;
    void Start()
    {
        InitDatamodel();
        mTxtDebugInfo.gameObject.SetActive(false);
        mTxtFps.gameObject.SetActive(false);
        timeleft = updateInterval;
        if (Constants.DEBUG_SPEED_ENABLE|| Constants.DEBUG_JUMP)
        {
            mTxtDebugInfo.gameObject.SetActive(true);
        }
        if (Constants.DEBUG_FPS_ENABLE)
        {
            mTxtFps.gameObject.SetActive(true);
        }
    }
    void Update()
    {
        timeleft -= Time.deltaTime;
        if (Constants.DEBUG_FPS_ENABLE)
        {
            // Adds the frame's rate scaled by timeScale; a frame with no frame time (timeScale at
            // 0) adds 0, so the shown average falls toward 0.
            accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0f;
            ++frames;

            if (timeleft <= 0.0f)
            {
                // At timeScale 1 and 60 frames a second, each frame adds 60, so the average reads
                // 60.0.
                string fps = (accum / frames).ToString("f1");
                if (mTxtFps)
                {
                    mTxtFps.text = "FPS:" + fps;
                }
                accum = 0;
                frames = 0;
            }
        }

        // Uses the same window as the frame-rate text and skips the update while no
        // PlayerController.Static exists.
        if (Constants.DEBUG_SPEED_ENABLE && timeleft <= 0.0f)
        {
            if (null != PlayerController.Static)
            {
                mTxtDebugInfo.text = "h:" + PlayerController.Static.HorizontalRollLerpTarget + " v:" + PlayerController.Static.VerticalRollLerpTarget + "Value:" + PlayerController.Static.RollValue;
               
            }
        }
        // The window restarts only after both displays have checked it, so they refresh on the
        // same frame.
        if (timeleft <= 0.0f)
        {
            timeleft = updateInterval;
        }
    }
       
    public void InfoUpdate(object data, string msgName)
    {

    }

    /// <summary>
    /// Clears the debug text two seconds after it is started as a coroutine.
    /// </summary>
    IEnumerator HideDebugInfo()
    {
        yield return new WaitForSeconds(2f);
        mTxtDebugInfo.text = string.Empty;
    }




    void InitDatamodel()
    {
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

}
