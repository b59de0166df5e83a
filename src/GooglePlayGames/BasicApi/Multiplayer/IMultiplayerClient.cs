using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Turn based match delegate is called when asynchronous event happen in a multiplayer game.
    /// </summary>
    /// <param name='match'>
    /// Match.
    /// </param>
    /// <param name="shouldAutoLaunch">
    /// Should auto launch.
    /// </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
