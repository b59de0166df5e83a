using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A run's jobs as a player runs them: the "Room" scene as the host loads it, a map chosen in the menu, then
/// controller input at given frames and show; then the scoring rules of a run, through GameDataManager as
/// PlayerController calls it.
/// </summary>
public class RunTests
{
    const string HUD = "MainGame/HUD/UI_GameMain/mPlayingUI/", RESULT = "MainGame/UI_GameResult/";

    // the map page of a mode (mBtn_HighScore or mBtn_TimeMode), a map, and the start button: the run's
    // countdown begins in frame 12
    static void StartRun(string mode, int map, bool paid = false)
    {
        TestHost.StartGame();
        CacheData.Instance.PlayerInfo.mPay = paid;
        TestHost.Run("frames 3");
        TestHost.Run("click MainUI/UI_Controller/mMainHub/mBtn_Mode");
        TestHost.Run("frames 2");
        TestHost.Run("click MainUI/UI_Controller/mModeUI/mHub/" + mode);
        TestHost.Run("frames 2");
        TestHost.Run("click MainUI/UI_Controller/mModeUI/mModeGo/Map" + map);
        TestHost.Run("frames 3");
        Assert.StartsWith("clicked", TestHost.Run("click SpawnPos/UI_GameStart/Btn_Start"));
    }

    static void To(int frame) { TestHost.Run("frames " + (frame - Time.frameCount)); }
    static void Hold(string axis, float value) { TestHost.Run("hold " + axis + " " + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
    static void Press(string button) { TestHost.Run("press " + button); }
    static string Show() { return TestHost.Run("show"); }
    static PlayerController Player { get { return PlayerController.Static; } }

    static void Shows(params string[] lines)
    {
        string shown = Show();
        foreach (string line in lines) Assert.Contains(line + System.Environment.NewLine, shown + System.Environment.NewLine);
    }

    [Fact]
    public void AScoreRunFromTheMapChoiceToTheResultAndBack()
    {
        StartRun("mBtn_HighScore", 2);
        To(211);
        Hold("Horizontal", 1);
        To(311);
        Assert.InRange(Player.transform.position.x, 6f, 8f);    // the right wall (at 8) stops the steer
        Hold("Horizontal", -1);
        To(346);
        Hold("Vertical", -1);
        To(361);
        Hold("Horizontal", 0);
        To(386);
        Assert.Equal(PlayerStatesEnum.OnDuck, Player.state);    // ducked under the bar
        Hold("Vertical", 0);
        To(420);
        Assert.Equal(PlayerStatesEnum.CrashByDucking, Player.state);    // ran into the handrail
        To(490);
        Assert.Equal(PlayerStatesEnum.OnGround, Player.state);
        Assert.Equal(85f, Player.transform.position.z, 1);    // back at the nearest respawn point

        To(645);
        Press("Jump");    // at the first ramp's lip
        To(657);
        Hold("Horizontal", 1);
        To(662);
        Press("Action1");
        To(690);
        Press("Action2");
        To(700);
        Hold("Horizontal", 0);
        To(730);
        Shows(HUD + "mAnimaJumpFromSlop/mTxtJumpFromSlop: Perfect!", HUD + "mActionInfo/mTxtActionInfo1: Heart Pose");
        Assert.Contains("Twirl", Show());
        Assert.Contains("Right Spin", Show());
        To(740);
        Shows(HUD + "mAnimaComboInfo/mTxtComboName: Combo X4", HUD + "mAnimaComboScore/mTxtCombScore1: +476");

        To(772);
        Press("Jump");    // onto the rail
        To(880);
        Shows(HUD + "mAnimaComboInfo/mTxtComboName: Time:1.38s", HUD + "mAnimaComboScore/mTxtCombScore1: +70",
            HUD + "mTxtEnergyScorePlus: Score X1.2");    // the energy reached level 2

        To(925);
        Press("Jump");    // at the second ramp's lip
        To(939);
        Press("Action3");
        Hold("Vertical", 1);
        To(944);
        Hold("Vertical", 0);
        To(984);
        Press("Action4");
        Hold("Horizontal", 1);
        To(1014);
        Hold("Horizontal", 0);
        To(1060);
        Shows(HUD + "mAnimaComboScore/mTxtCombScore1: +1104", HUD + "mTxtEnergyScorePlus: Score X1.5");

        To(1220);
        Hold("Horizontal", 1);    // off the cliff, still rolling when it lands
        To(1245);
        Hold("Horizontal", 0);
        Assert.Equal(PlayerStatesEnum.CrashByLand, Player.state);
        Assert.Equal("icon_Wipeout", GameObject.Find(HUD + "mAnimaRate/mImageIcon").GetComponent<RawImage>().texture.name);
        Shows(HUD + "mAnimaComboScore/mTxtCombScore1: +44", HUD + "mTxtEnergyScorePlus: Score X1.2", HUD + "mTxtCoinCounter: 4");

        To(1600);
        Shows(RESULT + "mScore: 1694", RESULT + "mTime: 00:23", RESULT + "mStar: 3", RESULT + "mReward: 154");
        Assert.Equal(154 + 150, CacheData.Instance.PlayerInfo.mCoinValue);    // and Trick Master II's bonus
        Assert.Equal(1694, CacheData.Instance.PlayerInfo.mBestScoreDic[1]);

        Assert.StartsWith("clicked", TestHost.Run("click " + RESULT + "mBtn_Back"));
        TestHost.Run("frames 2");
        Assert.NotNull(GameObject.Find("MainUI/UI_Controller"));
        Assert.Null(GameObject.Find("MainGame"));
    }

    [Fact]
    public void ATimeAttackRunWithCrashesAndALateJumpGetsNoStars()
    {
        StartRun("mBtn_TimeMode", 2);
        To(380);    // the bar at z 60, not ducked
        Shows(HUD + "mAnimaTimePlus/mTxtTimePlusValue: +3 sec");
        To(764);
        Press("Jump");    // past the first ramp's lip, still on the ramp
        To(770);
        Shows(HUD + "mAnimaJumpFromSlop/mTxtJumpFromSlop: Too late!");
        To(1700);
        Shows(RESULT + "mTime: 00:28", RESULT + "mStar: 0");
        Assert.Equal(28, CacheData.Instance.PlayerInfo.mBestTimeDic[1]);
    }

    [Fact]
    public void WithTheFastCameraSwitchTheViewIsPushedUpOverTheRoadInTheAir()
    {
        StartRun("mBtn_HighScore", 2);
        GameSetting.instance.CameraSwitchSpeed = (int)CameraSwitchSpeed.Fast;
        To(1295);    // off the cliff with no input, the road within 2.5 below the view
        Assert.Equal(PlayerStatesEnum.InAir, Player.state);
        Assert.Equal(3.5f, PlayerCamera.Static.mPivot.transform.localPosition.y, 2);    // the landing height
    }

    [Fact]
    public void TheEnergyBarFollowsTheEnergyAgainWhenTheLevelFallsBackDuringItsSwitch()
    {
        StartRun("mBtn_HighScore", 2);
        GameDataManager.instance.DropFromRail(1.5f, 18f);    // 12.8 energy: level 1
        To(130);    // its bar shown
        GameDataManager.instance.DropFromRail(15f, 18f);    // 122.8: level 2
        To(140);    // the bar still filling up to the switch
        GameDataManager.instance.CrashByDucking();    // 92.8: level 1 again
        To(220);
        Assert.Equal(0.9f, Object.FindObjectOfType<UI_GameMain>().mLevImgEnergyBar[1].fillAmount, 1);    // within 0.02 of 0.928
    }

    [Fact]
    public void TheTutorialOnMap1ShowsItsPromptsAndEndsWithItsDialogForAPaidPlayer()
    {
        Assert.True(GameSetting.instance.enableTutorial);
        StartRun("mBtn_HighScore", 1, true);
        To(266);
        Hold("Horizontal", 1);
        To(272);
        Hold("Horizontal", 0);
        To(300);
        Shows("MainGame/HUD/UI_Tutorial/msg_show_turn: Push the stick left or right to steer");
        To(500);
        Shows("MainGame/HUD/UI_Tutorial/msg_show_ducking: Push the stick down to duck under the bar");
        Hold("Vertical", -1);    // under the bar and the handrail
        To(575);
        Hold("Vertical", 0);
        To(687);
        Shows("MainGame/HUD/UI_Tutorial/msg_show_jump_slop: Jump at the lip of the ramp");
        Press("Jump");
        To(705);
        Hold("Horizontal", 1);    // a spin
        To(710);
        Hold("Horizontal", 0);
        To(1000);
        Press("Jump");    // onto the rail
        To(1100);
        Press("Jump");    // off it, with an action
        To(1104);
        Press("Action1");
        To(1267);
        Press("Jump");    // at the second ramp's lip: a spin and an action
        To(1282);
        Hold("Horizontal", 1);
        To(1287);
        Hold("Horizontal", 0);
        Press("Action1");

        To(2400);
        Shows("MainGame/UI_Dialogbox_Main_Game/mInfo: " + TextManager.GetInstance().GetText(40));
        Assert.Null(GameObject.Find(RESULT));
        Assert.False(GameSetting.instance.enableTutorial);
        Assert.True(CacheData.Instance.PlayerInfo.mTutorialComplete);
        Assert.StartsWith("clicked", TestHost.Run("click MainGame/UI_Dialogbox_Main_Game/mBtn_Ok"));
        TestHost.Run("frames 1");
        Shows(RESULT + "mScore: 50");    // only the last landing scores: the tutorial holds landing scores back until after its in-air steps
    }

    [Fact]
    public void AnUnpaidPlayerGoesFromTheTutorialStraightToTheResult()
    {
        StartRun("mBtn_HighScore", 1);
        To(2400);
        Shows(RESULT + "mScore: 0", RESULT + "mStar: 0", RESULT + "mReward: 27");    // the map's least reward, 20, and the 7 coins on the way
        Assert.Null(GameObject.Find("MainGame/UI_Dialogbox_Main_Game"));
        Assert.True(GameSetting.instance.enableTutorial);
    }

    [Fact]
    public void ACleanTimeAttackRunGetsThreeStarsAndItsAchievementDialogForAPaidPlayer()
    {
        StartRun("mBtn_TimeMode", 2, true);
        To(345);
        Hold("Vertical", -1);    // under the bar and the handrail
        To(425);
        Hold("Vertical", 0);
        To(1700);
        Shows("MainGame/UI_Dialogbox/mInfo: Speed Master II +150");
        Assert.Null(GameObject.Find(RESULT));
        Assert.StartsWith("clicked", TestHost.Run("click MainGame/UI_Dialogbox/mBtn_Ok"));
        TestHost.Run("frames 1");
        Shows(RESULT + "mStar: 3");
    }

    // ---- the rules of a run, through GameDataManager as PlayerController calls it ----

    class Listener : IObserver
    {
        public List<(string name, object data)> Got = new List<(string, object)>();
        public void InfoUpdate(object data, string msgName) { Got.Add((msgName, data)); }
        public T Last<T>(string name) { return (T)Got.FindLast(m => m.name == name).data; }
    }

    // a score run on map 2 (no tutorial), with a listener for the messages the HUD gets
    static Listener ScoreRun()
    {
        TestHost.Fresh();
        GameDataManager.instance.MapID = 2;
        GameDataManager.instance.GameMode = GameModeEnum.Score;
        Listener listener = new Listener();
        ObjMsgCenter.instance.Registe(listener);
        return listener;
    }

    // one jump: action 1 and a right roll of a full turn, then the landing
    static void Jump(bool landed)
    {
        GameDataManager data = GameDataManager.instance;
        data.InAir();
        data.ResetRollInfo();
        data.InAirActiveAction(InAirActionEnum.Action1, 1);
        data.InAirActionComplete(InAirActionEnum.Action1, 1);
        data.InAirActiveRoll(RollDirection.Right, 2);
        Assert.True(data.InAirDoRoll(0f, 360f, RollDirection.Right, false).mHRollComplete);
        data.InAirRollComplete(RollDirection.Right, 2);
        data.LandFromAir(landed);
        data.ResetRollInfo();
    }

    [Fact]
    public void ACleanLandingScoresTheJumpActionRollAndComboAndRaisesEnergy()
    {
        Listener got = ScoreRun();
        Jump(true);
        // base 50 + action 100 + a bonus of half the action's score for each 180 degrees rolled (50) + combo of 2 (20)
        Assert.Equal(220, got.Last<int>(GameDataManager.MSG_SHOW_ACTION_SCORE));
        Assert.Equal(220, got.Last<int>(GameDataManager.MSG_SCORE_CHANGE));
        Assert.Equal(2, got.Last<ObjAddScoreInfo>(GameDataManager.MSG_SHOW_COMBO_INFO).mComboCounter);
        Assert.Equal("Great", got.Last<string>(GameDataManager.MSG_SHOW_RATE));
        Assert.Equal(0.44f, got.Last<ObjEnergyInfo>(GameDataManager.MSG_ENERGY_CHANGE).mEnergyBar, 3);    // 0.2 of 220, of 100 to level 2
    }

    [Fact]
    public void AFailedLandingScoresTheCrashShareAndCostsEnergy()
    {
        Listener got = ScoreRun();
        Jump(true);
        Jump(false);
        Assert.Equal("Wipeout", got.Last<string>(GameDataManager.MSG_SHOW_RATE));
        Assert.Equal(110, got.Last<int>(GameDataManager.MSG_SHOW_ACTION_SCORE));    // AirLandCrash 0.5 of 220
        Assert.Equal(330, got.Last<int>(GameDataManager.MSG_SCORE_CHANGE));
        Assert.Equal(0.24f, got.Last<ObjEnergyInfo>(GameDataManager.MSG_ENERGY_CHANGE).mEnergyBar, 3);    // 44 less the crash's 20
    }

    [Fact]
    public void ARailSlideScoresByTimeAndSpeedAndACoinCounts()
    {
        Listener got = ScoreRun();
        GameDataManager.instance.OnSlider();
        GameDataManager.instance.DropFromRail(1.5f, 18f);
        ObjAddScoreInfo slide = got.Last<ObjAddScoreInfo>(GameDataManager.MSG_SHOW_COMBO_INFO);
        Assert.False(slide.mAirAction);
        Assert.Equal(1.5f, slide.mOnSliderTime);
        Assert.Equal(64, slide.mScore);    // (18 * 1.5 * 2 + 10) * 1
        GameDataManager.instance.CaptureCoin();
        GameDataManager.instance.CaptureCoin();
        Assert.Equal(2, got.Last<int>(GameDataManager.MSG_CAPTURE_COIN));
    }

    [Fact]
    public void TheEnergyLevelMultipliesTheScoreInAScoreRunAndSpeedsUpATimeRun()
    {
        Listener got = ScoreRun();
        GameDataManager.instance.DropFromRail(15f, 18f);    // 550, and 110 energy: level 2
        Assert.Equal(660, got.Last<ObjAddScoreInfo>(GameDataManager.MSG_SHOW_COMBO_INFO).mScore);
        Assert.Equal(1.2f, got.Last<ObjEnergyInfo>(GameDataManager.MSG_ENERGY_CHANGE).mEnergyScoreBuff);
        Jump(true);
        Assert.Equal(264, got.Last<int>(GameDataManager.MSG_SHOW_ACTION_SCORE));    // 220 * 1.2
        Assert.Equal(0f, GameDataManager.instance.SpeedBuffByEnergy);
        GameDataManager.instance.GameMode = GameModeEnum.Speed;
        Assert.Equal(1f, GameDataManager.instance.SpeedBuffByEnergy);
    }

    [Fact]
    public void OnFireStartsAfreshInTheNextRun()
    {
        Listener got = ScoreRun();
        GameDataManager.instance.MapID = 4;
        GameDataManager.instance.DropFromRail(40f, 18f);    // 1450, and 290 energy: level 3, On Fire's level
        Assert.Equal(3, got.Last<ObjEnergyInfo>(GameDataManager.MSG_ENERGY_CHANGE).mLv);
        GameDataManager.instance.Reset();    // back from the result
        GameDataManager.instance.MapID = 1;
        for (int second = 0; second < 6; second++) GameDataManager.instance.GameTimerUpdate();
        Assert.Empty(AchievementManager.instance.GetAchievementListCompleteFirst(1));    // no energy yet on map 1
    }
}
