/// <summary>
/// Button styles; YesNo is zero, so an unset field reads YesNo.
/// </summary>
public enum eStyle
{
    YesNo,
    OK,
    NoButton,

}
