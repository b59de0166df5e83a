/// <summary>
/// Input modes numbered from 1, so an unset field's zero value matches no member.
/// </summary>
public enum ControlMode
{

    keyboard = 1,
    simulator,
    vr,
}
