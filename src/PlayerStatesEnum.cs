/// <summary>
/// Player states; Empty, not a None member, is zero and so the value of an unset field.
/// </summary>
public enum PlayerStatesEnum
{
	 
	
	Empty,
	Tutorial,
	
	Idle,
    OnGround,
    JumpByJumper,
	InAir,
	DropFromRail,
	OnGroundJump,
	OnSlop,
	OnRail,
	OnDuck,
	CrashByLand,
	CrashByHitBorder,
	CrashByDucking,
	EnterEndZoon,
	GameEnd,
	
 
}
