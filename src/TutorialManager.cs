/*
 * Drives the tutorial prompts for map 1 only, and only while GameSetting enables tutorials; almost
 * every method returns early or answers false otherwise. Each prompt has a counter capped at
 * ShowMax. Check methods say whether a prompt is still due, Show methods post a message with a
 * display time and raise PlayerController flags, and success or hide methods advance counters.
 * Some counters advance when shown (turn, speed, magnet, score multiplier), others only on success
 * (slope jump, rail jump, ducking, balance, in-air). Reset zeroes all progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManager : BaseDataManager
{
	public static string MSG_SHOW_TURN 				= "msg_show_turn";
	public static string MSG_SHOW_JUMP_SLOP 		= "msg_show_jump_slop";
	public static string MSG_SHOW_JUMP_RAIL			= "msg_show_jump_rail";
	public static string MSG_HIDE_JUMP_RAIL 		= "msg_hide_jump_rail";
	public static string MSG_SHOW_DUCKING 			= "msg_show_ducking";
	public static string MSG_SHOW_SPEED 			= "msg_show_speed";
	public static string MSG_SHOW_MAGNE				= "msg_show_magne";
	public static string MSG_SHOW_INAIR_ACTION		= "msg_show_inair_action";
	public static string MSG_SHOW_INAIR_SPIN_ACTION	= "msg_show_inair_spin_action";
	public static string MSG_SHOW_BALANCE			= "msg_show_balance";
	public static string MSG_HIDE_BALANCE			= "msg_hide_balance";
	public static string MSG_SHOW_SPIN 				= "msg_show_spin";
	public static string MSG_HIDE_JUMP_FROM_SLOP 	= "msg_hide_jump_from_slop";
	public static string MSG_SHOW_SCOREMULTIPLIER	= "MSG_SHOW_SCOREMULTIPLIER";
	public static string MSG_HIDE_IN_AIR_ACTION 	= "msg_hide_in_air_action";
	public static string MSG_SHOW_COMPLETE 			= "msg_show_complete";

	private static ObjMsgCenter 	msgCenter;

	private static TutorialManager 	s_Instance;

	/// <summary>
	/// In-air stages: spin first, then action, then the combined spin-action; only the last
	/// advances inAirCounter.
	/// </summary>
	private bool mTutorialSpinDone = false;
	private bool mTutorialActionDone = false;
	private bool mScoreTutorialEnable = false;

	/// <summary>
	/// Starts at 10 and is replaced by the table's TutorialMax when the singleton is first built;
	/// Reset does not touch it.
	/// </summary>
	private static int ShowMax = 10;
	private int turnCounter = 0;
	private int inAirCounter = 0;
	private int balanceCounter = 0;
	private int jumpOnSlopCounter = 0;
	private int jumpToRailCounter = 0;
	private int duckingCounter = 0;
	private int scoremultiplierCounter = 0;
	private int speedCounter = 0;
	private int magneCounter = 0;
	private int	mInairTutorialAndLand = 0;
	public static TutorialManager instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance  = new TutorialManager();
				msgCenter = ObjMsgCenter.instance;
				ShowMax = ClientTableDataManager.Instance.m_TableGameProperty.TutorialMax;
				
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Shared pattern for every Check method: wrong map or disabled setting gives false, otherwise
	/// true while the counter is below ShowMax.
	/// </summary>
	public bool CheckTurnTutorialEnable()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return false;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return false;
		}

		if( turnCounter < ShowMax)
		{
			return true;
		}
		return false;
	}

	public void ShowCompleteTutorial()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return ;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return;
		}

		msgCenter.Notify(MSG_SHOW_COMPLETE,null);
	}


	public void ShowTurnTutorial(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return ;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		// Counted at display time, so ShowMax calls show it at most ShowMax times whether or not
		// the player turns.
		if( turnCounter < ShowMax)
		{
			turnCounter++;
			PlayerController.Static.GroundSlowMotionEnable = true;
			PlayerController.Static.TutorialTurnActive = true;
			msgCenter.Notify(MSG_SHOW_TURN,_mShowTime);
		}
	}

	public void JumpFromSlopSuccess()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return ;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		// Slope-jump prompts are counted here on success, not in ShowJumpOnSlopTutorial.
		jumpOnSlopCounter++;
	}

	public bool CheckJumpOnSlopTutorialEnable()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return false;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return false;
		}

		if( jumpOnSlopCounter < ShowMax)
		{
			return true;
		}
		return false;
	}

	public void ShowJumpOnSlopTutorial(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return ;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return;
		}

		if( jumpOnSlopCounter < ShowMax)
		{
			msgCenter.Notify(MSG_SHOW_JUMP_SLOP,_mShowTime);
		}
	}

	public bool CheckBalanceTutorialEnable()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return false;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return false;
		}

		if( balanceCounter < ShowMax)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike the other hide methods, it posts without the map or setting checks.
	/// </summary>
	public void HideJumpToRailTutorial()
	{
		msgCenter.Notify(MSG_HIDE_JUMP_RAIL,null);
	}

	public void ShowJumpToRailTutorial()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}
		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}
		
		// Raises the controller's rail flag but leaves the counter alone; JumpOnToRailSuccess
		// advances it.
		if( jumpToRailCounter < ShowMax)
		{
			PlayerController.Static.mInJumpToRailTutorialActive = true;
			msgCenter.Notify(MSG_SHOW_JUMP_RAIL,null);
		}
	}

	public bool CheckJumpToRailTutorialEnable()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return false;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return false;
		}

		if( jumpToRailCounter < ShowMax)
		{
			return true;
		}
		return false;
	}

	public void ShowDuckingTutorial(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		if( duckingCounter < ShowMax)
		{
			PlayerController.Static.GroundSlowMotionEnable = true;
			msgCenter.Notify(MSG_SHOW_DUCKING,_mShowTime);
		}
	}

	public bool CheckDuckingTutorialEnable()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return false;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return false;
		}

		if( duckingCounter < ShowMax)
		{
			return true;
		}
		return false;
	}

	public void ShowSpeedTutorial(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		if( speedCounter < ShowMax)
		{
			// Speed and magnet prompts exclude each other. The active flag is checked before
			// counting, so a skipped attempt uses no showing.
			if( PlayerController.Static.GroundSlowMagneEnable != false)
			{
				return;
			}
			speedCounter++;
			PlayerController.Static.GroundSpeedEnable = true;
			msgCenter.Notify(MSG_SHOW_SPEED,_mShowTime);
		}
	}

	public void ShowMagneTutorial(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		if( magneCounter < ShowMax)
		{
			if( PlayerController.Static.GroundSpeedEnable != false)
			{
				return;
			}

			magneCounter++;
			PlayerController.Static.GroundSlowMagneEnable = true;
			msgCenter.Notify(MSG_SHOW_MAGNE,_mShowTime);
		}
	}

	public void JumpOnToRailSuccess()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return ;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		jumpToRailCounter++;
	}

	public void DuckingSuccess()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}
		duckingCounter++;
	}

	public void EnableLandScore()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}
		// Score-multiplier prompts stay off until this runs once, and only Reset turns them off
		// again.
		mScoreTutorialEnable = true;
	}

	public void ShowScoremultiplier(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		if( scoremultiplierCounter < ShowMax &&  mScoreTutorialEnable)
		{
			scoremultiplierCounter++;
			msgCenter.Notify(MSG_SHOW_SCOREMULTIPLIER,_mShowTime);
			PlayerController.Static.GroundSlowMotionEnable = true;
		}
	}

	public void HideJumpFromSlopTutorial()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		msgCenter.Notify(MSG_HIDE_JUMP_FROM_SLOP,null);
	}

	public void HideInAirTutorial()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		msgCenter.Notify(MSG_HIDE_IN_AIR_ACTION,null);
	}

	public bool CheckInAirTutorialEnable()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return false;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return false;
		}

		if(inAirCounter < ShowMax)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks the map but not the setting. Messages other than the three in-air keys change
	/// nothing.
	/// </summary>
	public void InAirTutorialComplete(string msg)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(msg == MSG_SHOW_SPIN)
		{
			mTutorialSpinDone = true;
		}
		if(msg == MSG_SHOW_INAIR_ACTION)
		{
			mTutorialActionDone = true;
		}
		if(msg == MSG_SHOW_INAIR_SPIN_ACTION)
		{
			inAirCounter++;
		}
	}

	public void ShowInAirTutorial(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		// Stage order comes from the done flags. For example, after MSG_SHOW_SPIN and
		// MSG_SHOW_INAIR_ACTION have each been reported complete, every later call shows
		// spin-action until inAirCounter reaches ShowMax.
		if( inAirCounter < ShowMax)
		{
			if(!mTutorialSpinDone)
			{
				msgCenter.Notify(MSG_SHOW_SPIN,_mShowTime);
				PlayerController.Static.mInAirSpinTutorialActive = true;
			}
			else if(!mTutorialActionDone)
			{
				msgCenter.Notify(MSG_SHOW_INAIR_ACTION,_mShowTime);
				PlayerController.Static.mInAirActionTutorialActive = true;
			}
			else
			{
				PlayerController.Static.mInAirActionSpinTutorialActive = true;
				msgCenter.Notify(MSG_SHOW_INAIR_SPIN_ACTION,_mShowTime);
			}
		}
	}

	public void ShowBalanceTutorial(float _mShowTime)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		if( balanceCounter < ShowMax)
		{
			msgCenter.Notify(MSG_SHOW_BALANCE,_mShowTime);
			PlayerController.Static.BalanceTutorialActive = true;
		}
	}

	public void HideBalanceTutorial(bool _success)
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		// A failed balance still hides the prompt but costs no showing.
		if(_success)
		{
			balanceCounter++;
		}
		msgCenter.Notify(MSG_HIDE_BALANCE,null);
	}

	/// <summary>
	/// Skips the map and setting checks. It is true only when all nine counters reach ShowMax, so a
	/// ShowMax of 0 makes it true at once.
	/// </summary>
	public bool IsAllTutorialComplete()
	{
		bool _complete = true;
		if( turnCounter < ShowMax)
		{
			_complete = false;
		}

		if( inAirCounter < ShowMax)
		{
			_complete = false;
		}

		if( balanceCounter < ShowMax)
		{
			_complete = false;
		}

		if( jumpOnSlopCounter < ShowMax)
		{
			_complete = false;
		}

		if( jumpToRailCounter < ShowMax)
		{
			_complete = false;
		}

		if( duckingCounter < ShowMax)
		{
			_complete = false;
		}

		if( scoremultiplierCounter < ShowMax)
		{
			_complete = false;
		}

		if( speedCounter < ShowMax)
		{
			_complete = false;
		}

		if( magneCounter < ShowMax)
		{
			_complete = false;
		}

		return _complete;
	}

	/// <summary>
	/// Off the tutorial map or with tutorials disabled, this counts as complete.
	/// </summary>
	private bool CheckInAirTutorialComplete()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return true;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return true;
		}

		return ( inAirCounter >= ShowMax);
	}

	public void UpdateInairTutorialAndLand()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return ;
		}

		// Counts only after the in-air stage is finished, so earlier calls are ignored.
		if(CheckInAirTutorialComplete())
		{
			mInairTutorialAndLand++;
		}
	}

	public bool IsInairTutorialAndLand()
	{
		if(GameDataManager.instance.MapID != 1 ) //turn
		{
			return true;
		}

		if(!GameSetting.instance.enableTutorial)
		{
			return true;
		}

		// Needs two counted calls: with ShowMax 10 and inAirCounter at 10, the second call makes
		// the count 2 and this returns true.
		return( mInairTutorialAndLand > 1);
	}

	/// <summary>
	/// Clears all counters and stage flags so the whole sequence replays.
	/// </summary>
	public override void Reset()
	{
		turnCounter = 0;
		inAirCounter = 0;
		balanceCounter = 0;
		jumpOnSlopCounter = 0;
		jumpToRailCounter = 0;
		duckingCounter = 0;
		scoremultiplierCounter = 0;
		speedCounter = 0;
		magneCounter = 0;
		mInairTutorialAndLand = 0;
		mTutorialSpinDone = false;
		mTutorialActionDone = false;
		mScoreTutorialEnable = false;
	}
}
