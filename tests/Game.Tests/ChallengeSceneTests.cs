using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The challenge's jobs, run as two players run them one after the other against one server file: the
/// "Room" scene's board and opponents list, then the "Challenge" scene as the host loads it.
/// </summary>
public class ChallengeSceneTests
{
    const string UI = "MainUI/UI_Controller/";

    static string Show() { return TestHost.Run("show"); }

    static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

    static ServerChallenge TheChallenge() { return Server.Instance.Data.Challenges[0]; }

    // signs NAME in on the menu and opens the board of open challenges
    static void SignInToTheBoard(string name)
    {
        TestHost.Click(UI + "mMainHub/mBtn_Login");
        TestHost.Click(UI + "mLoginUI/mMainLogin/mBtn_Local");
        TestHost.Run("type " + name);
        TestHost.Click(UI + "mLoginUI/mUserNameUI/mBtn_Login");
        TestHost.Run("frames 1");
        TestHost.Click(UI + "UI_Messagebox/mBtn_Ok");
        TestHost.Click(UI + "mMainHub/mBtn_Mode");
        TestHost.Click(UI + "mModeUI/mHub/mBtn_Copycat");
        TestHost.Run("frames 2");
    }

    // the program started again on the same PlayerPrefs and server files, and NAME signed in to the board
    static void RestartAs(string name)
    {
        TestHost.Restart();
        Host.Program.Start();
        SignInToTheBoard(name);
    }

    // a run from the start button of the challenge scene: at the first ramp's lip a jump, a spin and an action
    // (a right spin and action 1, or with other a left spin and action 2), then on to the end zone
    static void TrickRun(bool other = false)
    {
        TestHost.Click("objBtnStart");
        TestHost.Run("frames 740");
        TestHost.Run("press Jump");
        TestHost.Run("frames 12");
        TestHost.Run("hold Horizontal " + (other ? "-1" : "1"));
        TestHost.Run("frames 5");
        TestHost.Run("hold Horizontal 0");
        TestHost.Run("press " + (other ? "Action2" : "Action1"));
        TestHost.Run("frames 1140");
    }

    // a new game: Alice signs in and challenges Bob from the opponents list, which loads the challenge scene
    static void AliceOpensAChallengeToBob()
    {
        TestHost.StartGame();
        Server.Instance.SignIn("Bob", out _);
        SignInToTheBoard("Alice");
        TestHost.Click(UI + "mModeUI/mBoard/mBtn_PlayeList");
        TestHost.Run("frames 2");
        TestHost.Click(UI + "mModeUI/mPlayerList/Row1/mBtn_Challenge");
        TestHost.Click(UI + "UI_Messagebox/mBtn_Yes");
    }

    // Alice challenges Bob from the opponents list with a trick run and goes back to the board
    static void AliceChallengesBob()
    {
        AliceOpensAChallengeToBob();
        TrickRun();
        TestHost.Click("ChallengeResultUI/mBtnContinue");
    }

    // Bob takes his turn from the board and watches the replay to its end
    static void BobWatchesTheReplay()
    {
        RestartAs("Bob");
        TestHost.Click(UI + "mModeUI/mBoard/Row1/Item_yellow/mBtn_Play");
        TestHost.Click(UI + "UI_Messagebox/mBtn_Yes");
        TestHost.Run("frames 1");
        if (GameObject.Find("objPreOpResult/mBtnNext") != null) TestHost.Click("objPreOpResult/mBtnNext");
        TestHost.Click("objBtnReplay");
        TestHost.Run("frames 1500");
    }

    [Fact]
    public void AChallengeFromTheOpponentsListRecordsTheRunListsItsTricksAndIsSent()
    {
        AliceOpensAChallengeToBob();
        Assert.Equal("Challenge", Scene());
        TrickRun();

        string shown = Show();
        Assert.Contains("ChallengeResultUI/Action1/text: Right Spin", shown);
        Assert.Contains("ChallengeResultUI/Action2/text: 1:Heart Pose", shown);
        Assert.Contains("1,0,0*5;0,0,4;", TheChallenge().Log);
        Assert.Equal(TheChallenge().ChallengerUId, TheChallenge().TurnUId);

        TestHost.Click("ChallengeResultUI/mBtnContinue");
        Assert.Equal("Room", Scene());
        shown = Show();
        Assert.Contains(UI + "mModeUI/mBoard/Row1/Item_blue/mTxt_Name: Bob", shown);
        Assert.Contains(UI + "mModeUI/mBoard/Row1/Item_blue/mTxt_Turn: Turn: 1", shown);
    }

    [Fact]
    public void TheOpponentWatchesTheReplayAgainAndACopyThatMissesAddsALetterOnce()
    {
        AliceChallengesBob();
        BobWatchesTheReplay();
        TestHost.Click("mBtnWatchAgain");
        TestHost.Run("frames 800");
        Assert.Contains("mActionInfoLeft/Action2/Text: 1:Heart Pose", Show());
        TestHost.Run("frames 700");

        TestHost.Click("mBtnStartMyTurn");
        TrickRun(other: true);
        TestHost.Run("frames 200");
        string shown = Show();
        Assert.Contains("mActionListResult/Right/Action1/text: Left Spin", shown);
        Assert.Contains("mActionListResult/mObjFail/Text: Fail", shown);
        Assert.Equal(1, TheChallenge().ChallengerScore);

        TestHost.Click("ChallengeRespondUI/mActionListResult/mBtnContinue");
        TestHost.Run("frames 100");
        Assert.Contains("mBoardResult/mtxtBoardRight: B" + System.Environment.NewLine, Show());
        TestHost.Click("ChallengeRespondUI/mBoardResult/mBtnNext");
        TestHost.Run("frames 1");
        Assert.Equal("Challenge", Scene());
        Assert.Contains("StartUI/mTxtMyScore: B" + System.Environment.NewLine, Show());

        // Bob closes the program before setting his trick and plays the row again: no second copy
        RestartAs("Bob");
        TestHost.Click(UI + "mModeUI/mBoard/Row1/Item_yellow/mBtn_Play");
        TestHost.Click(UI + "UI_Messagebox/mBtn_Yes");
        TestHost.Run("frames 1");
        Assert.Null(GameObject.Find("objBtnReplay"));
        TrickRun();
        Assert.Equal((1, 2), (TheChallenge().ChallengerScore, TheChallenge().Counter));
        Assert.Equal(0, CacheData.Instance.PlayerInfo.mChallengeInProgress);

        // Alice's turn opens on Bob's missed copy: his new letter is held back, then added
        RestartAs("Alice");
        TestHost.Click(UI + "mModeUI/mBoard/Row1/Item_yellow/mBtn_Play");
        TestHost.Click(UI + "UI_Messagebox/mBtn_Yes");
        TestHost.Run("frames 1");
        Assert.Contains("StartUI/mTxtOpAddScore: B", Show());
    }

    [Fact]
    public void ACopyThatMatchesLetsMeSetTheNextTrick()
    {
        AliceChallengesBob();
        BobWatchesTheReplay();
        TestHost.Click("mBtnStartMyTurn");
        TrickRun();
        TestHost.Run("frames 200");
        Assert.Contains("mActionListResult/mObjSuccess/Text: Success", Show());
        TestHost.Click("ChallengeRespondUI/mActionListResult/mBtnContinue");
        TestHost.Click("ChallengeRespondUI/mBoardResult/mBtnNext");
        TestHost.Run("frames 1");

        TrickRun(other: true);
        Assert.Contains("ChallengeResultUI/Action1/text: Left Spin", Show());
        Assert.Equal(0, TheChallenge().ChallengerScore);
        Assert.Equal(2, TheChallenge().Counter);
        Assert.Equal(TheChallenge().StarterUId, TheChallenge().TurnUId);
    }

    [Fact]
    public void GivingUpAfterTheReplayEndsTheChallengeAsMyLoss()
    {
        AliceChallengesBob();
        BobWatchesTheReplay();
        TestHost.Click("mBtnGiveUp");
        Assert.Contains("UI_Messagebox/mInfo: Give up this challenge? It will count as a loss.", Show());
        TestHost.Click("UI_Messagebox/mBtn_Yes");
        TestHost.Run("frames 1");

        Assert.Equal("Room", Scene());
        string shown = Show();
        Assert.Contains(UI + "mModeUI/mBoard/mTxt_Lose: 1", shown);
        Assert.DoesNotContain("Item_yellow", shown);
        Assert.DoesNotContain("UI_Messagebox_board/", shown);
        Assert.True(TheChallenge().Ended);
        Assert.Equal(TheChallenge().StarterUId, TheChallenge().WinnerUId);
    }

    [Fact]
    public void ARunWithNoTrickAsksToRetryAndSendsNothing()
    {
        AliceOpensAChallengeToBob();
        TestHost.Click("objBtnStart");
        TestHost.Run("frames 1700");
        Assert.Contains("UI_Messagebox/mInfo: You didn't complete any tricks. Try again?", Show());

        TestHost.Click("UI_Messagebox/mBtn_Yes");
        TestHost.Run("frames 1");
        Assert.Equal("Challenge", Scene());
        Assert.NotNull(GameObject.Find("objBtnStart"));
        Assert.Empty(Server.Instance.Data.Challenges);
    }

    [Fact]
    public void TheFifthLetterEndsTheChallengeAndTheBoardCountsTheWinAndTheLoss()
    {
        AliceChallengesBob();
        Server.Instance.Request(() => { TheChallenge().ChallengerScore = 4; return Server.OK; });
        BobWatchesTheReplay();
        TestHost.Click("mBtnStartMyTurn");
        TrickRun(other: true);
        TestHost.Click("ChallengeRespondUI/mActionListResult/mBtnContinue");
        TestHost.Run("frames 100");
        Assert.Contains("mBoardResult/mtxtBoardRight: BOARD", Show());
        TestHost.Click("ChallengeRespondUI/mBoardResult/mBtnNext");
        TestHost.Run("frames 1");

        Assert.Equal("Room", Scene());
        Assert.Contains(UI + "mModeUI/mBoard/mTxt_Lose: 1", Show());
        RestartAs("Alice");
        Assert.Contains(UI + "UI_Messagebox_board/mWin/mInfo_Win: You won the challenge against Bob!", Show());
        TestHost.Click(UI + "UI_Messagebox_board/mWin/mBtn_Ok_Win");
        TestHost.Run("frames 1");
        string shown = Show();
        Assert.DoesNotContain("UI_Messagebox_board/", shown);
        Assert.Contains(UI + "mModeUI/mBoard/mTxt_Win: 1", shown);
        Assert.Contains(UI + "mModeUI/mBoard/mTxt_None: ", shown);
    }

    [Fact]
    public void ARespondRunWithoutATrickMissesAfterAnEarlierMatch()
    {
        AliceChallengesBob();
        BobWatchesTheReplay();
        TestHost.Click("mBtnStartMyTurn");
        TrickRun();
        TestHost.Click("ChallengeRespondUI/mActionListResult/mBtnContinue");
        TestHost.Click("ChallengeRespondUI/mBoardResult/mBtnNext");
        TrickRun();
        TestHost.Click("ChallengeResultUI/mBtnContinue");

        // Alice, in the same program, copies Bob's run without a single trick
        TestHost.Click(UI + "mModeUI/mBoard/mBtn_Back");
        TestHost.Click(UI + "mModeUI/mBtn_Home");
        SignInToTheBoard("Alice");
        TestHost.Click(UI + "mModeUI/mBoard/Row1/Item_yellow/mBtn_Play");
        TestHost.Click(UI + "UI_Messagebox/mBtn_Yes");
        TestHost.Run("frames 1");
        TestHost.Click("objPreOpResult/mBtnNext");
        TestHost.Click("objBtnReplay");
        TestHost.Run("frames 1500");
        TestHost.Click("mBtnStartMyTurn");
        TestHost.Click("objBtnStart");
        TestHost.Run("frames 1900");
        Assert.Contains("mActionListResult/mObjFail/Text: Fail", Show());
        Assert.Equal(1, TheChallenge().StarterScore);
    }
}
