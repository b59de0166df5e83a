/*
 * Shows the local player's action list after a challenge run and returns to the Room level on
 * continue. ShowChallengeResult fills one slot per action from ChallengeManager, hides the unused
 * slots, and when LandCrash is set marks the last action red and reveals a crash note two seconds
 * later. BtnContinueClick clears the challenge data and loads the Room scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Screen_challenge_result_ui_handler : MonoBehaviour
{

    public List<GameObject> mActionList;
    public Text mTxtTitle;
    public Text mCrashNote;

    public Button mBtnContinue;
    void Start()
    {
        mTxtTitle.text = TextManager.GetInstance().GetText(34);
        UI_Event _eventListener = UI_Event.Get(mBtnContinue);
        _eventListener.onEnter = OnMove;
        // The crash note stays hidden until DelayShowCrashNote turns it on.
        mCrashNote.gameObject.SetActive(false);
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void BtnContinueClick()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        ChallengeLevController.Static.ShowLoading();
        BoardLevBgm.Static.Stop();

        LevelManager.Instance.LoadLevel(Level.Room);
        UIManager.instance.ShowBoard = true;

        ChallengeManager.instance.CleanData();

        UnityEngine.SceneManagement.SceneManager.LoadScene(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()), UnityEngine.SceneManagement.LoadSceneMode.Single);
        // SceneManager.LoadScene finishes on the next frame, so listeners are unregistered before
        // the switch takes effect.
        ObjMsgCenter.instance.UnRegisteAll();
    }

    IEnumerator DelayShowCrashNote()
    {
        yield return new WaitForSeconds(2.0f);
        mCrashNote.gameObject.SetActive(true);
    }
    public void ShowChallengeResult()
    {
        List<ObjActionMsgInfo> actionList = ChallengeManager.instance.GetMyActionList(false);

        int _actionCount = 0;
        if (actionList != null)
        {
            for (int i = 0; i < actionList.Count; i++)
            {
                _actionCount++;
                ObjActionMsgInfo _info = actionList[i];
                mActionList[i].SetActive(true);
                Text _actionName = mActionList[i].transform.Find("text").GetComponent<Text>();
                _actionName.text = _info.mMsgName;

                // _actionCount equals the list length only on the last pass, so only the final
                // action is marked.
                if (ChallengeManager.instance.LandCrash && _actionCount == actionList.Count)
                {
                    _actionName.color = Color.red;
                    StartCoroutine(DelayShowCrashNote());
                }

            }
        }

        // Hiding starts at the number of filled slots: with 3 actions and 8 slots, slots 3 to 7
        // are hidden, and with no list all are.
        for (int i = _actionCount; i < mActionList.Count; i++)
        {
            mActionList[i].SetActive(false);
        }
    }
}
