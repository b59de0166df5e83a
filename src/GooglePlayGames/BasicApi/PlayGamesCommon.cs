using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Quests;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Invitation received delegate.  When new invitations arrive while your game is running, you will
    /// recieve updates here.
    /// </summary>
    /// <param name='invitation'>
    /// The newly received invitation.
    /// </param>
    /// <param name="shouldAutoAccept">
    /// If true, it's best to immediately accept the invitation. If false, show a UI indication (like a "twinkle"
    /// animation on a piece of UI) that indicates that an invitation is available and will be accepted when the
    /// user interacts with that element.
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
