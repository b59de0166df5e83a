/*
 * Shows the loading screen. Both entry points hide the two controller pointer objects when they
 * are assigned and tint the skybox black. ShowLoading also moves this UI in front of the main
 * camera when a game is loading, closes any message box, shows a random hint and asks
 * GameDataManager to hide the scene. ShowHint picks one hint text by id.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Loading : MonoBehaviour
{

    public Text mLoading_Txt;
    public GameObject mGvrControllerPointer_MainUI;
    public GameObject mGvrControllerPointer_Game;

    //----------------------------- public functions-------------

    //Show Loading with Progress value:
    //点击环游戏显示loding 
    public void ShowInitLoading()
    {
        if (mGvrControllerPointer_MainUI)
        {
            mGvrControllerPointer_MainUI.SetActive(false);
        }

        if (mGvrControllerPointer_Game)
        {
            mGvrControllerPointer_Game.SetActive(false);
        }

        RenderSettings.skybox.SetColor("_Tint", Color.black);//游戏界面->背景一片黑
    }
    //开始游戏点击loding
    public void ShowLoading(bool isGame = true)
    {
        if (isGame)
        {
            // The first object tagged as the player is destroyed. This UI is then parented to the
            // main camera at a fixed local offset with no rotation, so it follows the view.
            if (GameObject.FindWithTag(GameObjTag.TAG_PLAYER))
            {
                Destroy(GameObject.FindWithTag(GameObjTag.TAG_PLAYER));
            }

            //Move the UI to the camera
            transform.parent = Camera.main.transform;
            transform.localPosition = new Vector3(-1f, -5.5f, 2f);
            transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
        if (mGvrControllerPointer_MainUI)
        {
            mGvrControllerPointer_MainUI.SetActive(false);
        }

        if (mGvrControllerPointer_Game)
        {
            mGvrControllerPointer_Game.SetActive(false);
        }
        MessageboxManager.instance.DisMessagebox();

        RenderSettings.skybox.SetColor("_Tint", Color.black);
        mLoading_Txt.gameObject.SetActive(true);
        ShowHint();

        //hide scene
        GameDataManager.instance.NoteShowOrHideScene(false);
    }

    void ShowHint()
    {
        if (mLoading_Txt)
        {

            // The random value maps onto text ids: 1 to 8 give 204 to 211, 9 gives 212, and 10 and
            // 11 give 213 and 214. The range check after it forces 204 for anything outside 204 to
            // 214.
            int index = InuRandom.instance.Int(1, 11);
            if (index <= 8)
            {
                index = 204 + index - 1;
            }
            else if (index <= 11)
            {
                index = 213 + index - 10;
            }
            else
            {
                index = 204;
            }

            if ((index >= 204 && index <= 212) || (index >= 213 && index <= 214))
            {

            }
            else
            {
                index = 204;
            }

            mLoading_Txt.gameObject.SetActive(true);
            mLoading_Txt.text = TextManager.GetInstance().GetText(index);
            Debug.LogError("ShowHint    " + mLoading_Txt.text);
        }
    }
}
