/*
 * Runs sign-in and a leaderboard request against a server file that is missing or can't be parsed.
 * The login screen's steps are driven by hand, and PlayerLoop is stepped one frame for the answer.
 * A code below -1000 marks a failure. A listener records which messages the failed leaderboard
 * request sends and which it doesn't.
 */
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
        /// <summary>
        /// FindLast returns the default tuple when no message matches, so the result is null then.
        /// </summary>
        public object Last(string name) { return Got.FindLast(m => m.name == name).data; }
    }

    // the login screen: the typed name, then SignIn; the answer comes on the next frame
    static string SignIn(string name)
    {
        string code = null;
        AccountService.Instance.Name = name;
        AccountService.Instance.ForceToIdle("999");
        AccountService.Instance.SignIn(c => code = c);
        // The callback has not run yet; it fires only during the frame stepped next.
        Assert.Null(code);
        PlayerLoop.RunFrame();
        // The name is stored in CacheData only for codes of -1000 or above, so a failed sign-in
        // leaves it as it was.
        if (int.Parse(code) >= -1000) CacheData.Instance.UpdatePlayerName(name);
        return code;
    }

    [Fact]
    public void UnreachableServerGivesAFailureCodeAndTheConnectionNotice()
    {
        TestHost.Fresh();
        GameServer.Server.DataPath = Path.Combine(TestHost.Folder, "missing", "server.json");
        Assert.True(int.Parse(SignIn("ann")) < -1000);
        // A failed sign-in leaves the user id empty.
        Assert.Equal(string.Empty, AccountService.Instance.UId);

        var listener = new Listener();
        ObjMsgCenter.instance.Registe(listener);
        RankManager.instance.GetLeaderboard(1);
        PlayerLoop.RunFrame();
        Assert.Contains(listener.Got, m => m.name == RankManager.MEG_HIDE_LEADERBOARD);
        var notice = (MessageboxInfo)listener.Last(MessageboxManager.MEG_SHOW_MESSAGEBOX);
        // The connection notice carries text entry 36.
        Assert.Equal(TextManager.GetInstance().GetText(36), notice.mInfo);
        Assert.DoesNotContain(listener.Got, m => m.name == RankManager.MEG_UPDATE_LEADERBOARD);

        // a file that can't be read is out of reach too
        GameServer.Server.DataPath = Path.Combine(TestHost.Folder, "bad.json");
        // Writes text that isn't JSON, so the file exists but reading it fails.
        File.WriteAllText(GameServer.Server.DataPath, "{ not json");
        Assert.True(int.Parse(SignIn("ann")) < -1000);
    }
}
