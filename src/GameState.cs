/// <summary>
/// Game flow states with implicit sequential values; None is zero, the default.
/// </summary>
public enum GameState
{
    None,

    UIMain,

    Pause,

    Init,
    Ready,
    Playing,
    TutorialComplete,
    AchievementComplete,
    Complete,

    Finish,
}
