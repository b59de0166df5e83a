using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    class BoardListener : IObserver
    {
        public List<ObjBoardItemInfo> Board;
        public void InfoUpdate(object data, string msgName)
        {
            if (msgName == BoardInfoManager.MEG_UPDATE_BOARD_LIST) Board = (List<ObjBoardItemInfo>)data;
        }
    }

    static readonly Dictionary<string, string> s_Uid = new Dictionary<string, string>();

    // the named player on its own device, signed in
    static void As(string name)
    {
        NetworkTests.NewDevice();
        NetworkTests.SignIn(name);
        s_Uid[name] = AccountService.Instance.UId;
    }

    // the board screen asks for the open challenges of the signed-in account
    static List<ObjBoardItemInfo> Board()
    {
        var listener = new BoardListener();
        ObjMsgCenter.instance.Registe(listener);
        BoardInfoManager.instance.GetBoardInfo();
        PlayerLoop.RunFrame();
        ObjMsgCenter.instance.UnRegisteAll();
        return listener.Board;
    }

    // the end of a recorded run: a new challenge (eStart) or the next turn (eChallenge)
    static void SendRun(ChallengePlayType type, int challengeId)
    {
        ChallengeManager.instance.PlayType = type;
        ChallengeManager.instance.ChallengeId = challengeId;
        ChallengeManager.instance.SendChallengeData();
        PlayerLoop.RunFrame();
    }

    // the end of a respond run that missed the copy
    static void Miss(int challengeId)
    {
        ChallengeManager.instance.PlayType = ChallengePlayType.eRespond;
        ChallengeManager.instance.ChallengeId = challengeId;
        ChallengeManager.instance.AddMyBoardScore();
        ChallengeManager.instance.SendRespondResult(false);
        PlayerLoop.RunFrame();
    }

    static int StartChallenge()
    {
        TestHost.Fresh();
        As("bob");
        As("ann");
        ChallengeManager.instance.OpPlayerId = s_Uid["bob"];
        ReplaySystem.instance.ParseReplayDataFromString("1|2|0.5,0,0*40;0.5,0,1;0,0,8*20");
        SendRun(ChallengePlayType.eStart, 0);
        Assert.True(ChallengeManager.instance.ChallengeId > 0);
        return ChallengeManager.instance.ChallengeId;
    }

    [Fact]
    public void SentChallengeShowsOnTheOpponentsBoardWithItsTurn()
    {
        int id = StartChallenge();
        string log = ReplaySystem.instance.ReplayDataString;
        Assert.Equal("1|2|0.5,0,0*40;0.5,0,1;0,0,8*20", log);
        var mine = Assert.Single(Board());
        Assert.False(mine.mCanPlay);

        As("bob");
        var row = Assert.Single(Board());
        Assert.Equal((id.ToString(), "ann", s_Uid["bob"], 1, true), (row.mId, row.mStarterName, row.mChallengerUid, row.mCounter, row.mCanPlay));

        // a click on the row fetches ann's run and loads the challenge scene to replay it
        Host.ChallengeScene.Register();
        new GameObject("BoardLevBgm", typeof(AudioSource), typeof(BoardLevBgm));
        PlayerLoop.RunFrame();
        GameDataManager.instance.GameMode = GameModeEnum.Replay;
        ChallengeManager.instance.PlayType = ChallengePlayType.eRespond;
        ChallengeManager.instance.ChallengeId = int.Parse(row.mId);
        GameNetwork.RequesGetReplay(ChallengeManager.instance.ChallengeId);
        PlayerLoop.RunFrame();
        Assert.Equal(log, ChallengeManager.instance.ChallengeLog);
        Assert.Equal("Challenge", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MissedCopiesAddLettersUntilFiveEndItWithAWinAndALoss()
    {
        int id = StartChallenge();
        for (int letter = 1; letter <= 5; letter++)
        {
            As("bob");
            Miss(id);
            if (letter == 5) break;
            var row = Assert.Single(Board());
            Assert.Equal((letter, 0, s_Uid["bob"], true), (row.mChallengerScore, row.mStarterScore, row.mLastAddScoreUid, row.mCanPlay));
            SendRun(ChallengePlayType.eChallenge, id);

            // ann sees that bob missed her last run, copies his and sends hers
            As("ann");
            row = Assert.Single(Board());
            Assert.True(row.mCanPlay);
            ChallengeManager.instance.PlayType = ChallengePlayType.eRespond;
            ChallengeManager.instance.ChallengeId = id;
            Assert.True(BoardInfoManager.instance.IsOpPreTurnAddScore());
            SendRun(ChallengePlayType.eChallenge, id);
        }

        Assert.Empty(Board());
        Assert.Equal((0, 1), (AccountService.Instance.Win, AccountService.Instance.Lose));
        As("ann");
        Assert.Empty(Board());
        Assert.Equal((1, 0), (AccountService.Instance.Win, AccountService.Instance.Lose));
    }

    [Fact]
    public void GivingUpEndsTheChallengeAtOnce()
    {
        int id = StartChallenge();
        As("bob");
        ChallengeManager.instance.ChallengeId = id;
        ChallengeManager.instance.SendRespondResult(true);
        PlayerLoop.RunFrame();
        Assert.Empty(Board());
        Assert.Equal(1, AccountService.Instance.Lose);
    }

    [Fact]
    public void CompletionOfAnActionUpdatesItsEntry()
    {
        TestHost.Fresh();
        var manager = ChallengeManager.instance;
        manager.AddChallengeInfo(new ObjActionMsgInfo { mRollDir = RollDirection.Left, mRollIndex = 0 });
        manager.AddChallengeInfo(new ObjActionMsgInfo { mSpecAction = InAirActionEnum.Action2, mSpecActionIndex = 1 });
        manager.AddChallengeInfo(new ObjActionMsgInfo { mRollDir = RollDirection.Left, mRollIndex = 0, mIsComplete = true });
        Assert.Equal(new[] { 1, 0 }, manager.GetActionCompleteFlag());
        manager.GetMyActionList(false).Clear();
        Assert.Equal(2, manager.GetMyActionList(true).Count);
        manager.CleanData();
        Assert.Empty(manager.GetActionCompleteFlag());
    }

    [Fact]
    public void RecordedInputParsesBackToTheSameRun()
    {
        TestHost.Fresh();
        var player = new GameObject("Player", typeof(CharacterController), typeof(PlayerController));
        player.AddComponent<InputController>();
        PlayerLoop.RunFrame();

        ReplaySystem.instance.StartRecord();
        Input.SetAxis(InputController.AXIS_HORIZONTAL, 0.5f);
        TestHost.Run("frames 3");
        Input.PressButton(InputController.BUTTON_JUMP);
        PlayerLoop.RunFrame();
        Input.SetAxis(InputController.AXIS_HORIZONTAL, -1f);
        Input.SetAxis(InputController.AXIS_VERTICAL, 0.25f);
        Input.PressButton(InputController.BUTTON_ACTIONS[1]);
        TestHost.Run("frames 2");
        ReplaySystem.instance.StopRecord();
        string log = ReplaySystem.instance.ReplayDataString;

        // the same frames given to a recording directly
        var frames = new List<ObjInputInfo>();
        for (int i = 0; i < 3; i++) frames.Add(new ObjInputInfo { mHorizontal = 0.5f });
        frames.Add(new ObjInputInfo { mHorizontal = 0.5f, mJump = true });
        frames.Add(new ObjInputInfo { mHorizontal = -1f, mVertical = 0.25f, mAction = InAirActionEnum.Action2 });
        frames.Add(new ObjInputInfo { mHorizontal = -1f, mVertical = 0.25f });
        ReplaySystem.instance.StartRecord();
        frames.ForEach(ReplaySystem.instance.RecordFrame);
        ReplaySystem.instance.StopRecord();
        Assert.Equal(log, ReplaySystem.instance.ReplayDataString);

        ReplaySystem.instance.Reset();
        ReplaySystem.instance.ParseReplayDataFromString(log);
        Assert.Equal(log, ReplaySystem.instance.ReplayDataString);
        Assert.Equal(PlayerController.Static.EquipId, ReplaySystem.instance.ReplayEquipId);
        ReplaySystem.instance.ParseReplayDataFromString(string.Empty);
        Assert.Equal(0, ReplaySystem.instance.ReplayEquipId);
    }
}
