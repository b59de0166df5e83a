/// <summary>
/// Type values numbered from zero in declaration order; no member means none, so an unset field
/// reads PlayerList, and inserting a member renumbers every one after it.
/// </summary>
public enum eType
{
    PlayerList,
    Board,
    Character,
    Skin,
    Equip,
    Internet_FB,
    Internet_Board,
    Internet_Leaderboard,
    Repeat_Account,
    Login_Need_Account,
    Login_Need_FB,
    Login_Local_To_FB,
    Login_FB_Switch,
    Login_FB_Replace_Local_Warning,
    AIO_6DOF_FB,
    FB_2D_UI_Dialog,
    Login_Success,
    Win,
    Lose,
    Expried,
    ExpriedWin,
    ExpriedLose,
    TutorialComplete,
    GiveUp,
    ChallengeRetry,
    Purchase,
    PurchaseOnGame,
    PvP,
}
