using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    class Listener : IObserver
    {
        public List<(string name, object data)> Got = new List<(string, object)>();
        public void InfoUpdate(object data, string msgName) { Got.Add((msgName, data)); }
        public object Last(string name) { return Got.FindLast(m => m.name == name).data; }
    }

    // a player on a device of its own (own PlayerPrefs), on the same server file
    internal static void NewDevice()
    {
        string server = GameServer.Server.DataPath;
        TestHost.Fresh();
        GameServer.Server.DataPath = server;
    }

    // the login screen: the typed name, then SignIn; the answer comes on the next frame
    internal static string SignIn(string name)
    {
        string code = null;
        AccountService.Instance.Name = name;
        AccountService.Instance.ForceToIdle("999");
        AccountService.Instance.SignIn(c => code = c);
        Assert.Null(code);
        PlayerLoop.RunFrame();
        if (int.Parse(code) >= -1000) CacheData.Instance.UpdatePlayerName(name);
        return code;
    }

    [Fact]
    public void SigningInTheSameNameAgainGivesTheSameAccount()
    {
        TestHost.Fresh();
        Assert.Equal(GameServer.Server.NEW_ACCOUNT.ToString(), SignIn("ann"));
        string uid = AccountService.Instance.UId;
        Assert.NotEqual(string.Empty, uid);

        // the next start signs in with the kept name (the door screen passes no name)
        TestHost.Restart();
        Assert.Equal(GameServer.Server.OK.ToString(), SignIn(""));
        Assert.Equal(uid, AccountService.Instance.UId);
        Assert.Equal("ann", AccountService.Instance.Name);
    }

    [Fact]
    public void UnreachableServerGivesAFailureCodeAndTheConnectionNotice()
    {
        TestHost.Fresh();
        GameServer.Server.DataPath = Path.Combine(TestHost.Folder, "missing", "server.json");
        Assert.True(int.Parse(SignIn("ann")) < -1000);
        Assert.Equal(string.Empty, AccountService.Instance.UId);

        var listener = new Listener();
        ObjMsgCenter.instance.Registe(listener);
        RankManager.instance.GetLeaderboard(1);
        PlayerLoop.RunFrame();
        Assert.Contains(listener.Got, m => m.name == RankManager.MEG_HIDE_LEADERBOARD);
        var notice = (MessageboxInfo)listener.Last(MessageboxManager.MEG_SHOW_MESSAGEBOX);
        Assert.Equal(TextManager.GetInstance().GetText(36), notice.mInfo);
        Assert.DoesNotContain(listener.Got, m => m.name == RankManager.MEG_UPDATE_LEADERBOARD);

        // a file that can't be read is out of reach too
        GameServer.Server.DataPath = Path.Combine(TestHost.Folder, "bad.json");
        File.WriteAllText(GameServer.Server.DataPath, "{ not json");
        Assert.True(int.Parse(SignIn("ann")) < -1000);
    }

    [Fact]
    public void LeaderboardOrdersTwoAccountsAndGivesEachItsRank()
    {
        TestHost.Fresh();
        var players = new[] { ("ann", 500, 80), ("bob", 700, 90) };
        var uids = new Dictionary<string, string>();
        foreach (var (name, score, time) in players)
        {
            NewDevice();
            SignIn(name);
            uids[name] = AccountService.Instance.UId;
            CacheData.Instance.UpdateModeScore(1, score, 0);
            CacheData.Instance.UpdateModeScore(2, time, 0);
            CacheData.Instance.SyncPlayerData(true);
            PlayerLoop.RunFrame();
        }

        var listener = new Listener();
        ObjMsgCenter.instance.Registe(listener);
        RankManager.instance.GetLeaderboard(1);
        PlayerLoop.RunFrame();
        Assert.Contains(listener.Got, m => m.name == RankManager.MEG_UPDATE_LEADERBOARD);
        var rank = RankManager.instance;
        Assert.Equal(new[] { "bob", "ann" }, rank.mRankData_HighScore_List.ConvertAll(r => r.mName));
        Assert.Equal(new[] { 700, 500 }, rank.mRankData_HighScore_List.ConvertAll(r => r.mLeagueScore));
        Assert.Equal(new[] { "ann", "bob" }, rank.mRankData_TimeMode_List.ConvertAll(r => r.mName));
        Assert.Equal((uids["bob"], 1, true), (rank.mCurRankRepData_HighScore.mUid, rank.mCurRankRepData_HighScore.mRank, rank.mCurRankRepData_HighScore.mSelf));
        Assert.Equal(2, rank.mCurRankRepData_TimeMode.mRank);

        SignIn("ann");
        RankManager.instance.GetLeaderboard(1);
        PlayerLoop.RunFrame();
        Assert.Equal((uids["ann"], 2), (rank.mCurRankRepData_HighScore.mUid, rank.mCurRankRepData_HighScore.mRank));
        Assert.Equal(1, rank.mCurRankRepData_TimeMode.mRank);

        // a map without results lists no one and gives rank 0
        RankManager.instance.GetLeaderboard(2);
        PlayerLoop.RunFrame();
        Assert.Empty(rank.mRankData_HighScore_List);
        Assert.Equal(0, rank.mCurRankRepData_HighScore.mRank);
    }

    [Fact]
    public void OpponentsOfOneAccountListTheOther()
    {
        TestHost.Fresh();
        SignIn("ann");
        NewDevice();
        SignIn("bob");
        var listener = new Listener();
        ObjMsgCenter.instance.Registe(listener);
        PlayerListManager.instance.GetPlayerList(0);
        PlayerLoop.RunFrame();
        var list = (List<ObjChallengePlayerInfo>)listener.Last(PlayerListManager.MEG_UPDATE_PLAYER_LIST);
        Assert.Equal(new[] { "ann" }, list.ConvertAll(p => p.mName));
        Assert.NotEqual(AccountService.Instance.UId, list[0].mId);
    }
}
