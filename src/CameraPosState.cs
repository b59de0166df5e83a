/// <summary>
/// Camera position states; None is zero, the value of an unset field.
/// </summary>
public enum CameraPosState
{
    None,
    Fpos,
    Spos,
    SposForOnRail,
    DuckPos,

}
