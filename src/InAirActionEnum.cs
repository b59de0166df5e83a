/// <summary>
/// In-air actions; None is zero, then Action1 through Action4 as one to four.
/// </summary>
public enum InAirActionEnum
{
	None,
	Action1,
	Action2,
	Action3,
	Action4,
}
