using UnityEngine;

/// <summary>
/// Invites Facebook friends to the game through the plugin's friend selector; status tells how the
/// last request went.
/// </summary>
public class FaceBookInteractive : MonoBehaviour
{
    public string status;
    /// <summary>
    /// The page the invite was sent from, passed with the request as its data.
    /// </summary>
    public string InviteFromPage;

    public void CallAppRequestAsFriendSelector()
    {
        FacebookUnityPlugin.AppRequest(InviteFromPage, OnAppRequestResult);
    }

    private void OnAppRequestResult(string _result)
    {
        status = "Friend Selector result: " + _result;
        Debug.Log(status);
    }
}
