/// <summary>
/// Camera switch speeds; None is zero, then Slow, Middle and Fast as one to three.
/// </summary>
public enum CameraSwitchSpeed
{
    None,
    Slow,
    Middle,
    Fast,

}
