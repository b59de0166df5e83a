using UnityEngine;
using System.Collections.Generic;
using GameServer;

/// <summary>
/// The connection to the game server. Requests are queued and answered on the next frame, as a
/// server answer arrives after the call that sent it, so callers that show the connecting UI after
/// sending still see the answer hide it. Made on first use on its own object, kept across scenes.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    private static NetworkManager s_instance;
    public static NetworkManager instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject _obj = new GameObject("NetworkManager");
                DontDestroyOnLoad(_obj);
                s_instance = _obj.AddComponent<NetworkManager>();
            }
            return s_instance;
        }
    }

    private List<System.Action> mRequests = new List<System.Action>();
    private List<System.Action> mSending = new List<System.Action>();

    /// <summary>
    /// (Re)opens the connection, which here is reading the server's file, and logs whether the
    /// server can be reached. Called by the engine once and again by the screens after a failure.
    /// </summary>
    public void Start()
    {
        if (Server.Instance.Load())
        {
            Debug.Log("NetworkManager connected: " + Server.DataPath);
        }
        else
        {
            Debug.LogError("NetworkManager can't reach the server: " + Server.DataPath);
        }
    }

    /// <summary>
    /// Queues one request; _answer asks the server and hands the answer on.
    /// </summary>
    public void Request(System.Action _answer)
    {
        mRequests.Add(_answer);
    }

    /// <summary>
    /// Answers the requests queued before this frame; those that an answer sends wait for the next.
    /// </summary>
    void Update()
    {
        if (mRequests.Count == 0)
            return;

        List<System.Action> _tmp = mSending;
        mSending = mRequests;
        mRequests = _tmp;
        for (int i = 0; i < mSending.Count; i++)
        {
            mSending[i]();
        }
        mSending.Clear();
    }
}
