// Stand-in for the Facebook sign-in plugin (FacebookUnityPlugin): not logged in until Login, then a local profile; no friends unless Friends is set.
using System;
using System.Collections.Generic;

public static class FacebookUnityPlugin
{
    /// <summary>The local profile that Login signs in with.</summary>
    public static string ProfileId = "local-" + Environment.UserName;
    public static string ProfileName = Environment.UserName;

    /// <summary>The Facebook ids of the profile's friends; empty unless a test or the host sets them.</summary>
    public static List<string> Friends = new List<string>();

    private static bool s_login;
    private static List<string> s_friendIds = new List<string>();

    public static bool IsLogin()
    {
        return s_login;
    }

    public static void Login(Action onDidLogin)
    {
        s_login = true;
        if (onDidLogin != null)
        {
            onDidLogin();
        }
    }

    public static void Logout()
    {
        s_login = false;
        s_friendIds = new List<string>();
    }

    public static string GetUserID()
    {
        return s_login ? ProfileId : string.Empty;
    }

    public static string GetUserName()
    {
        return s_login ? ProfileName : string.Empty;
    }

    /// <summary>The profile picture address, empty while logged out.</summary>
    public static string GetFace()
    {
        return s_login ? "https://graph.facebook.com/" + ProfileId + "/picture" : string.Empty;
    }

    /// <summary>The friend ids loaded by the last RequestFriendInfos.</summary>
    public static List<string> GetAllFacebookFriendsID()
    {
        return s_friendIds;
    }

    /// <summary>Loads the friend ids (none while logged out) and then calls back.</summary>
    public static void RequestFriendInfos(Action callback)
    {
        s_friendIds = s_login ? new List<string>(Friends) : new List<string>();
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Opens the friend selector for an app request; there is no selector here, so nobody is picked
    /// and the callback gets "cancelled" ("not logged in" while logged out).
    /// </summary>
    public static void AppRequest(string data, Action<string> callback)
    {
        if (callback != null)
        {
            callback(s_login ? "cancelled" : "not logged in");
        }
    }
}
