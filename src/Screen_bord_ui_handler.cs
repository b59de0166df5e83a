/*
 * Runs the in-match HUD for the Challenge, ChallengeRespond and Replay modes, read from
 * GameDataManager in Start. Start resets the panels, fills names, roles, scores and turn text in
 * InitView, registers with ObjMsgCenter, and starts play at once when ChallengeManager.ReplayAgain
 * is set. BtnPlayHandler starts the level and a four-second countdown, which Update ends by
 * revealing the energy and top panels. During play each MSG_INAIR_ACTION message redraws the
 * action lists for the mode, and in ChallengeRespond the player's actions are matched against the
 * recorded ones to set ChallengeManager.RespondSame. After a replay ends, the watch-again and
 * my-turn buttons reload the challenge level in a new mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Screen_bord_ui_handler : MonoBehaviour , IObserver
{
	public GameObject mEnergyPanel;
	public GameObject mTopPanel;
	public GameObject mObjReplayingFlag;
	public GameObject mPlayingUI;
	public GameObject mCounterUI;
	public GameObject mBtnWatchAgain;
	public GameObject mBtnStartMyTurn;
	public GameObject mBtnGiveUp;
	public GameObject mBtnPlay;
	public Text mTxtTypeName;
	public GameObject mActionInfoLeft;
	public GameObject mActionInfoRight;
	public List<GameObject> mLeftActionList;
	public List<GameObject> mRightActionList;	
	public Text mTxtMyName;
	public Text mTxtMyRoleName;
	public Text mTxtMyBoardScore;
	public Text mTxtOpName;
	public Text mTxtOpRoleName;
	public Text mTxtOpBoardScore;
	public Text mTxtTurnInfo;

	/// <summary>
	/// GetBoardStrByScore reveals these letters one per point.
	/// </summary>
	private string mBoard = "BOARD";
	
	/// <summary>
	/// Zeroed only in Start and advanced only while mIsShowCounter is set.
	/// </summary>
	private float mTimer;
	/// <summary>
	/// Fixed for the life of the scene; the button handlers switch mode by reloading the level.
	/// </summary>
	private GameModeEnum mMode;
	private ObjMsgCenter  msgCenter;
	
	private int mActionCounter;
	/// <summary>
	/// Set by BtnPlayHandler and cleared by Update once the countdown ends.
	/// </summary>
	private bool mIsShowCounter;
	
	private List<string> replayActionNameList; // 展示出来的行为动作
	private List<string> myActionNameList;
	private List<int> myActionHitIndexList;
	private int  myActionHitIndex;
	
	
	private bool myRespondSame;
	
	private GameObject  mObjMainLogic;

	public Button mUiBtnGiveUp;
	public Button mUiBtnMyTurn;
	public Button mUiBtnWatchAgain;
	public Button mUiBtnStart;
	public GameObject mObjDoneNote;  // 完成状态

	
	void Start () 
	{
		mObjMainLogic = GameObject.Find("MainLogic");
		
		mMode = GameDataManager.instance.GameMode;
		if(mMode == GameModeEnum.Challenge)
		{
			// A new challenge starts from cleared ChallengeManager data.
			ChallengeManager.instance.CleanData();
		}
		mTimer = 0;
		mActionCounter = 0;
		mEnergyPanel.SetActive(false);
		mTopPanel.SetActive(false);
		mObjDoneNote.SetActive(false);
		mPlayingUI.SetActive(true);
		mCounterUI.SetActive(false);
		mActionInfoLeft.SetActive(false);
		mActionInfoRight.SetActive(false);
		mBtnWatchAgain.SetActive(false);
		mBtnStartMyTurn.SetActive(false);
		mBtnGiveUp.SetActive(false);
		mBtnPlay.SetActive(false);  // 用于上一个小黑点卡顿 挑战者 回看之后 重玩
		
		if(Constants.DEBUG_REPLAY) 
		{
			mBtnPlay.SetActive(false);
			mTxtTypeName.gameObject.SetActive(false);
		}
		
		mObjReplayingFlag.SetActive(false);
		
		
		// InitView runs before registration and before play starts, so names and the starting
		// lists are in place before the first action message.
		InitView();
		InitDatamodel();
		// BtnWatchAgainHandler sets this before reloading, so a watch-again replay starts its
		// countdown at once, after this object is registered.
		if(ChallengeManager.instance.ReplayAgain)
		{
			BtnPlayHandler();
		}



		UI_Event ev = UI_Event.Get(mUiBtnGiveUp);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mUiBtnMyTurn);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mUiBtnWatchAgain);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mUiBtnStart);
		ev.onEnter = OnMove;
	}

	private void OnMove (PointerEventData eventData, UI_Event ev)
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
	}
	
	void Update () 
	{
		if(mIsShowCounter)
		{
			// After four seconds the counter closes, the replaying flag is set by mode, the energy
			// and top panels appear, and in ChallengeRespond the left list of recorded actions is
			// shown.
			if(mTimer < 4)
			{
				mTimer += Time.deltaTime;
			}
			else
			{
				if(mCounterUI.activeInHierarchy)
				{
					ShowReplayView();
					mCounterUI.SetActive(false);
				}
				mIsShowCounter = false;
				mEnergyPanel.SetActive(true);
				mTopPanel.SetActive(true);
				if(mMode == GameModeEnum.ChallengeRespond && !mActionInfoLeft.activeInHierarchy)
				{
					mActionInfoLeft.SetActive(true);
				}

			}
			
		}		
	}
	
	public void InfoUpdate(object data , string msgName)
	{	
		// Challenge shows only the player's own actions, ChallengeRespond also compares them with
		// the recording, and Replay shows the recording.
		if(msgName == GameDataManager.MSG_INAIR_ACTION) 
		{
			if(mMode == GameModeEnum.Challenge)
			{
				ShowMyActionInfo();
			}
			else if(mMode == GameModeEnum.ChallengeRespond)
			{
				ShowMyRespondHitReplayInfo();
			}
			else if(mMode == GameModeEnum.Replay)
			{
				ShowReplayActionInfo();
			}
		}
		
		if(msgName == GameDataManager.MSG_GAME_END_SHOW_RESULT)
		{
			GameEnd((ObjGameResultInfo)data);
		}
		if(msgName == UIManager.MEG_SHOW_BOARD_PLAYING_UI)
		{
			ShowHideView(true);
		}
		// The confirmation goes to ChallengeLevController; GiveUpHandler below only asks the
		// question.
		if(msgName == UIManager.MEG_BOARD_GIVE_UO_CONFIRM)
		{
			ChallengeLevController.Static.GiveUpHandler();
		}
	}
	public void  ShowHideView(bool  _showHide)
	{
		if(_showHide)
		{
			mPlayingUI.SetActive(true);
		}
		else 
		{
			mPlayingUI.SetActive(false);
		}
	}
	public void  BtnWatchAgainHandler()
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
		Debug.LogError("--BtnWatchAgainHandler--");
		// Data is cleared and all observers are dropped before the reload, so no handler here gets
		// messages during the switch.
		ChallengeManager.instance.CleanData();
		ObjMsgCenter.instance.UnRegisteAll();
		// The reloaded Start sees this flag and calls BtnPlayHandler, which clears it again.
		ChallengeManager.instance.ReplayAgain = true;
		ChallengeManager.instance.PlayType = ChallengePlayType.eRespond; 
		GameDataManager.instance.GameMode = GameModeEnum.Replay;
		LevelManager.Instance.LoadLevel(Level.Challenge);
		// The scene name is read only after LevelManager.LoadLevel(Level.Challenge) has run.
		Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));
	}
	
	//被挑战过程中的 回放重玩
	public void  BtnStartMyTurnHandler()
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
		Debug.LogError("--BtnStartMyTurnHandler--");
		// The same reload as watch again, but in ChallengeRespond mode and without setting
		// ReplayAgain.
		ChallengeManager.instance.PlayType = ChallengePlayType.eRespond; 
		GameDataManager.instance.GameMode = GameModeEnum.ChallengeRespond;
		ObjMsgCenter.instance.UnRegisteAll();
		LevelManager.Instance.LoadLevel(Level.Challenge);
		Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));
	}
	
	
	
	public void GiveUpHandler()
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
		// The playing UI stays hidden while the box is up; InfoUpdate shows it again on
		// MEG_SHOW_BOARD_PLAYING_UI.
		ShowHideView(false);
		Debug.LogError("--GiveUpHandler--");
		MessageboxInfo info  = new MessageboxInfo();
		info.mTitle = "Give Up";
		info.mInfo = TextManager.GetInstance().GetText(31);
		info.mStyle = eStyle.YesNo;
		info.mType = eType.GiveUp;
		MessageboxManager.instance.ShowMessagebox(info);
	}
	
	public  void BtnPlayHandler()
	{
		// Clearing the flag first keeps a later reload from starting play by itself.
		ChallengeManager.instance.ReplayAgain = false;
		Debug.LogError("--BtnPlayHandler--");
		mBtnPlay.SetActive(false);
		ChallengeLevController.Static.GameStartPlay();
		if(!mCounterUI.activeInHierarchy) 
		{
			mCounterUI.SetActive(true);
		}
		StartCoroutine(PlaySound());
		// Set last; Update then counts to four seconds, just after the round-start sound.
		mIsShowCounter = true;
	}

	private System.Collections.IEnumerator PlaySound()
	{
		// Ticks at about 0.2, 1.2 and 2.2 seconds and the round-start sound at 3.2 seconds, inside
		// Update's four-second countdown.
		yield return new WaitForSeconds(0.2f);
		SoundController.mSoundEffect.Play(SoundID.COUNTDOWN_TIMER);
		yield return new WaitForSeconds(1);
		SoundController.mSoundEffect.Play(SoundID.COUNTDOWN_TIMER);
		yield return new WaitForSeconds(1);
		SoundController.mSoundEffect.Play(SoundID.COUNTDOWN_TIMER);
		yield return new WaitForSeconds(1);
		SoundController.mSoundEffect.Play(SoundID.ROUND_START);
	}
	
	private void InitDatamodel()
	{ 		
		msgCenter = ObjMsgCenter.instance;
		msgCenter.Registe(this);       
	}
	
	private void InitView()
	{
		// Every action slot starts hidden; only ChallengeRespond fills the left list here, and the
		// other modes wait for action messages.
		myActionHitIndex = 0;
		for(int i=0;i<mLeftActionList.Count;i++)
		{
			mLeftActionList[i].SetActive(false);
		}
		for(int i=0;i<mRightActionList.Count;i++)
		{
			mRightActionList[i].SetActive(false);
		}
		
		if(mMode == GameModeEnum.ChallengeRespond)
		{
			List<ObjActionMsgInfo>  replayFileActionList = ChallengeManager.instance.GetReplayFileActionList(false);
			bool isReplayLandCrash = ReplaySystem.instance.IsReplayLandCrash; 
			replayActionNameList = new List<string>();
			if(replayFileActionList != null)
			{
				if(isReplayLandCrash && replayFileActionList.Count>0) 
				{
					// When ReplaySystem reports IsReplayLandCrash the last recorded action is left
					// out; ShowReplayActionInfo and ShowMyRespondHitReplayInfo apply the same
					// trim.
					replayFileActionList.RemoveAt(replayFileActionList.Count-1);
				}
				List<int> completeFlagList = ReplaySystem.instance.ActionCompleteFlag;
				for(int i=0; i<replayFileActionList.Count; i++)
				{
					// Slot i stays tied to recorded action i, so skipped actions leave gaps: flags
					// 1, 0, 1 show slots 0 and 2 and hide slot 1. completeFlagList needs at least
					// as many entries as the trimmed list.
					if(completeFlagList[i] == 1) 
					{
						mLeftActionList[i].SetActive(true);
						
						Text  t = mLeftActionList[i].transform.Find("Text").GetComponent<Text>();
						t.text = replayFileActionList[i].mMsgName;
						t.color = Color.yellow;
						
						replayActionNameList.Add(replayFileActionList[i].mActionName);
					}
				}
			}
		}
		
		// An empty account name keeps whatever name the scene already shows.
		if(string.Empty != AccountService.Instance.Name)
		{
			mTxtMyName.text = AccountService.Instance.Name;
		}
		
		ObjBoardItemInfo challenge = ChallengeManager.instance.CurrentChanllengeInfo; 
		if(challenge != null) 
		{
			// The player's side follows the starter uid: the starter gets text 111 in green, the
			// challenger text 110 in red, and each score goes with its side.
			if(challenge.mStarterUid == AccountService.Instance.UId) 
			{
				mTxtMyRoleName.text = TextManager.GetInstance().GetText(111); // Starter
				mTxtMyRoleName.color =Color.green;
				
				mTxtOpRoleName.text = TextManager.GetInstance().GetText(110);  // challenger
				mTxtOpRoleName.color =Color.red;
				
				mTxtMyBoardScore.text = GetBoardStrByScore(challenge.mStarterScore);
				mTxtOpBoardScore.text = GetBoardStrByScore(challenge.mChallengerScore);
				mTxtOpName.text = challenge.mChallengerName;
			} 
			else 
			{
				mTxtMyRoleName.text = TextManager.GetInstance().GetText(110);  // challenger
				mTxtMyRoleName.color =Color.red;

				mTxtOpRoleName.text = TextManager.GetInstance().GetText(111); // Starter
				mTxtOpRoleName.color =Color.green;
				
				mTxtMyBoardScore.text = GetBoardStrByScore(challenge.mChallengerScore);
				mTxtOpBoardScore.text = GetBoardStrByScore(challenge.mStarterScore);
				mTxtOpName.text = challenge.mStarterName;
			}
			if(mMode == GameModeEnum.Challenge) 
			{
				// In Challenge the player's score comes from ChallengeManager.MyBoardScore rather
				// than the stored challenge.
				mTxtMyBoardScore.text = GetBoardStrByScore(ChallengeManager.instance.MyBoardScore);
			}


			if(mMode == GameModeEnum.Challenge) 
			{
				mTxtTypeName.text =TextManager.GetInstance().GetText(120);  // challenging the next player
				// Challenge shows the coming turn, mCounter plus one, while Replay and
				// ChallengeRespond show mCounter as is: with mCounter 2, Challenge shows 3 and the
				// others 2.
				mTxtTurnInfo.text = TextManager.GetInstance().GetText(112) + (challenge.mCounter+1).ToString(); // "Turn:";
				
			}
			else if(mMode == GameModeEnum.Replay)
			{
				mTxtTurnInfo.text = TextManager.GetInstance().GetText(112) + (challenge.mCounter).ToString(); // "Turn:";
				mTxtTypeName.text="!!!!!!!!!!!!!!";
			}
			else if(mMode == GameModeEnum.ChallengeRespond)
			{
				mTxtTypeName.text =TextManager.GetInstance().GetText(120);  // challenging the next player
				mTxtTurnInfo.text = TextManager.GetInstance().GetText(112) + (challenge.mCounter).ToString(); // "Turn:";
				
			}
			
			
		}
		else 
		{
			// Without a current challenge the player is shown as starter and both scores are
			// blank.
			mTxtMyRoleName.text = TextManager.GetInstance().GetText(111); // Starter
			mTxtMyRoleName.color =Color.green;
			
			mTxtOpRoleName.text = TextManager.GetInstance().GetText(110);  // challenger
			mTxtOpRoleName.color =Color.red;
			
			mTxtMyBoardScore.text = string.Empty;
			mTxtOpBoardScore.text = string.Empty;
			mTxtOpName.text = "d_player";
			
		}
	}
	
	void ShowReplayView()
	{
		// Called once the countdown ends; the replaying flag shows only in Replay mode.
		if(mMode == GameModeEnum.Replay)
		{
			mObjReplayingFlag.SetActive(true);
		}
		else 
		{
			mObjReplayingFlag.SetActive(false);
		}
	}
	
	void ShowReplayActionInfo()
	{
		List<ObjActionMsgInfo>  replayFileActionList = ChallengeManager.instance.GetReplayFileActionList(false);
		bool isReplayLandCrash = ReplaySystem.instance.IsReplayLandCrash;
		if(replayFileActionList != null && isReplayLandCrash && replayFileActionList.Count>0)
		{
			replayFileActionList.RemoveAt(replayFileActionList.Count-1);
		}
		// The left panel opens only when at least one action is recorded; each completed one is
		// written into the slot of the same index, with its color left as is.
		if(!mActionInfoLeft.activeInHierarchy && replayFileActionList.Count>0) 
		{
			mActionInfoLeft.SetActive(true);
		}
		for(int i=0; i<replayFileActionList.Count; i++)
		{
			ObjActionMsgInfo actionInfo =  replayFileActionList[i];
			if(actionInfo.mIsComplete) 
			{
				mLeftActionList[i].SetActive(true);
				Text  t = mLeftActionList[i].transform.Find("Text").GetComponent<Text>();
				t.text = actionInfo.mMsgName;
			}
		}
		
	}
	
	private void ShowMyActionInfo()
	{			
		// Each of the player's actions goes into right slot i, green when complete and grey
		// otherwise, so mRightActionList needs at least as many slots as actions.
		if(!mActionInfoRight.activeInHierarchy) 
		{
			mActionInfoRight.SetActive(true);
		}
		List<ObjActionMsgInfo>  myActionInfoList = ChallengeManager.instance.GetMyActionList(true);
		for(int i=0; i<myActionInfoList.Count; i++)
		{
			ObjActionMsgInfo actionInfo =  myActionInfoList[i];
			mRightActionList[i].SetActive(true);
			Text  t = mRightActionList[i].transform.Find("Text").GetComponent<Text>();
			t.text = actionInfo.mMsgName;
			if(actionInfo.mIsComplete) 
			{
				t.color = Color.green;
			} 
			else if(!actionInfo.mIsComplete) 
			{
				t.color = Color.grey;
			}
		}
	}

	/// <summary>
	/// Matches the player's actions against the completed recorded actions, colors both lists and
	/// sets ChallengeManager.RespondSame.
	/// </summary>
	void ShowMyRespondHitReplayInfo()
	{
		myActionNameList = new  List<string>();
		List<int> completeFlagList = ReplaySystem.instance.ActionCompleteFlag;
		if(!mActionInfoRight.activeInHierarchy) 
		{
			mActionInfoRight.SetActive(true);
		}
		List<ObjActionMsgInfo>  myActionInfoList = ChallengeManager.instance.GetMyActionList(true);
		List<ObjActionMsgInfo>  replayFileActionList = ChallengeManager.instance.GetReplayFileActionList(false);
		bool isReplayLandCrash = ReplaySystem.instance.IsReplayLandCrash; 
		if(isReplayLandCrash && replayFileActionList.Count>0)
		{
			replayFileActionList.RemoveAt(replayFileActionList.Count-1);
		}
		
		
		// Only recorded actions flagged 1 in completeFlagList take part in matching.
		List<ObjActionMsgInfo> fixedReplayActionList = new  List<ObjActionMsgInfo>();
		for(int i=0;i<replayFileActionList.Count;i++)
		{
			if(completeFlagList[i] == 1)
			{
				fixedReplayActionList.Add(replayFileActionList[i]);
			}
		}
		
		for(int i=0; i<fixedReplayActionList.Count; i++)
		{
			ObjActionMsgInfo actionInfo =  fixedReplayActionList[i];
			if(!actionInfo.mHitReplayAction)  // 还未找到匹配的动作标记  // 这样保证  不会和重复的动作标记 相互匹配上
			{
				// mHitTest is set as soon as an action is looked at, match or not, so each player
				// action is tried at most once and matching walks both lists in order. Recorded
				// Flip, Spin against the player's Spin, Flip: Flip uses up Spin with no match,
				// then matches Flip, and Spin finds nothing left.
				for(int ii=0; ii<myActionInfoList.Count; ii++)
				{
					if(!myActionInfoList[ii].mHitTest)
					{
						myActionInfoList[ii].mHitTest = true;
						if(actionInfo.mActionName == myActionInfoList[ii].mActionName)
						{
							actionInfo.mHitReplayAction = true;
							myActionInfoList[ii].mHitReplayAction = true;
							break;
						} 
					}
				}
			}
		}
		
		int hitCounter = 0;
		for(int i=0; i<myActionInfoList.Count; i++)
		{
			ObjActionMsgInfo actionInfo =  myActionInfoList[i];
			Text  t = mRightActionList[i].transform.Find("Text").GetComponent<Text>();
			t.text = actionInfo.mMsgName;
			mRightActionList[i].SetActive(true);
			
			// A match, or an empty recording, counts a completed action as a hit; only this branch
			// raises hitCounter.
			if(actionInfo.mHitReplayAction ||replayFileActionList.Count ==0 ) // 对于录像上没有了 则 统一区别一个   完成/未完成
			{
				if(actionInfo.mIsComplete  )
				{
					hitCounter++;
					t.color = Color.green;
				}
				else 
				{
					t.color = Color.grey;
				}
			}
			else 
			{
				if(actionInfo.mIsComplete)  //没有找到匹配的动作
				{
					// Such a forced pass marks the action matched but does not raise hitCounter.
					if(completeFlagList.Count == 0) // 对于录像上没有了  这一项检测认为通过
					{
						t.color = Color.green;
						actionInfo.mHitReplayAction = true;
						
					}
				}
				else 
				{
					t.color = Color.grey;
				}
			}
		}
		
		// The first hitCounter rows of the left list turn green, counted from the top whatever
		// recorded action matched.
		for(int i=0;i<hitCounter;i++)
		{
			Text  t = mLeftActionList[i].transform.Find("Text").GetComponent<Text>();
			t.color = Color.green;
		}
		Debug.LogError("----hitCounter---:"+hitCounter);
		Debug.LogError("----fixedReplayActionList.Count---:"+fixedReplayActionList.Count);
		// RespondSame holds when hits reach the number of completed recorded actions; with none
		// recorded it is always true, as 0 >= 0.
		if(hitCounter >= fixedReplayActionList.Count)
		{
			ChallengeManager.instance.RespondSame = true;
		}
		else 
		{
			ChallengeManager.instance.RespondSame = false;
		}
	}
	
	private void GameEnd(ObjGameResultInfo _data)
	{
		// Both action panels close in every mode; Challenge and ChallengeRespond then hide the
		// playing UI, while Replay hides its panels and flag and offers the three follow-up
		// buttons.
		mActionInfoLeft.SetActive(false);
		mActionInfoRight.SetActive(false);
		if(_data.mMode == GameModeEnum.Challenge || _data.mMode == GameModeEnum.ChallengeRespond) 
		{
			mPlayingUI.SetActive(false);
			mActionCounter = 0;
		}
		else if(_data.mMode == GameModeEnum.Replay)
		{
			mEnergyPanel.SetActive(false);
			mTopPanel.SetActive(false);
			mActionCounter = 0;
			mBtnWatchAgain.SetActive(true);
			mBtnStartMyTurn.SetActive(true);
			mBtnGiveUp.SetActive(true);
			mObjReplayingFlag.SetActive(false);
		}
	}

	private string GetBoardStrByScore(int _score)
	{
		// Shows the first _score letters, so 3 gives BOA and 0 an empty string; Substring throws
		// for a score below 0 or above 5.
		return mBoard.Substring(0,_score);
	}
}
