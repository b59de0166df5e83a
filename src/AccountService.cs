using UnityEngine;
using System;
using GameServer;

/// <summary>
/// The signed-in account: name, uid and challenge record. SignIn and BindFB ask the server and hand
/// its return code to the callback as a string; below -1000 is a failure. One request at a time:
/// a request sent while another is waiting is refused, so callers ForceToIdle first.
/// </summary>
public class AccountService
{
    private enum EState
    {
        eIdle,
        eSignIn,
        eBindFB,
    }

    private static AccountService s_instance;
    public static AccountService Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new AccountService();
            }
            return s_instance;
        }
    }

    public string Name = string.Empty;
    public string UId = string.Empty;
    public int Win;
    public int Lose;

    private EState mState = EState.eIdle;
    /// <summary>
    /// Counts the requests; an answer only reaches its callback while it is still the latest.
    /// </summary>
    private int mRequestId;

    /// <summary>
    /// Gives up the waiting request (its answer will be dropped) and goes back to idle.
    /// </summary>
    public void ForceToIdle(string _code)
    {
        if (mState != EState.eIdle)
        {
            Debug.LogError("AccountService ForceToIdle " + _code + " from " + mState);
        }
        mState = EState.eIdle;
        mRequestId++;
    }

    /// <summary>
    /// Signs in by Name (the cached player name when Name is empty): the server's account of that
    /// name, or a new one.
    /// </summary>
    public void SignIn(Action<string> _callback)
    {
        if (mState != EState.eIdle)
        {
            Debug.LogError("AccountService busy: " + mState);
            return;
        }

        if (string.IsNullOrEmpty(Name))
        {
            Name = CacheData.Instance.GetPlayerName();
        }

        mState = EState.eSignIn;
        int _id = ++mRequestId;
        string _name = Name;
        NetworkManager.instance.Request(() =>
        {
            ServerAccount _account;
            int _code = Server.Instance.SignIn(_name, out _account);
            Answer(_id, _code, _account, _callback);
        });
    }

    /// <summary>
    /// Binds the Facebook login to an account: the one that already has it, else the signed-in one,
    /// else a new one under the Facebook name.
    /// </summary>
    public void BindFB(Action<string> _callback)
    {
        if (mState != EState.eIdle)
        {
            Debug.LogError("AccountService busy: " + mState);
            return;
        }

        mState = EState.eBindFB;
        int _id = ++mRequestId;
        long _uid = GameNetwork.CurrentUId();
        string _fbId = FacebookUnityPlugin.GetUserID();
        string _fbName = FacebookUnityPlugin.GetUserName();
        string _face = FacebookUnityPlugin.GetFace();
        NetworkManager.instance.Request(() =>
        {
            ServerAccount _account;
            int _code = Server.Instance.BindFB(_uid, _fbId, _fbName, _face, out _account);
            Answer(_id, _code, _account, _callback);
        });
    }

    /// <summary>
    /// Takes the account the server answered with (name, uid, wins and losses).
    /// </summary>
    public void SetAccount(ServerAccount _account)
    {
        UId = _account.UId.ToString();
        Name = _account.Name;
        Win = _account.Win;
        Lose = _account.Lose;
    }

    private void Answer(int _id, int _code, ServerAccount _account, Action<string> _callback)
    {
        if (_id != mRequestId)
        {
            Debug.LogError("AccountService dropped answer " + _code);
            return;
        }

        mState = EState.eIdle;
        if (_code >= -1000)
        {
            SetAccount(_account);
        }
        _callback(_code.ToString());
    }
}
