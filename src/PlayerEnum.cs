/// <summary>
/// Playable characters; None is zero, and the four characters follow as one to four.
/// </summary>
public enum PlayerEnum
{
	None,
	Cute_Girl,
	Bruno,
	Robot,
	Panda,
}
