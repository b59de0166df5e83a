/// <summary>
/// Holds one string constant, achievement_test, which is copied at compile time wherever it is
/// used.
/// </summary>
public static class Hello
{
    public const string achievement_test = "YOUR_ACHIEVEMENT_ID";
}
