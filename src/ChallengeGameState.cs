/// <summary>
/// Challenge round states; None is zero, the value of an unset field.
/// </summary>
public enum ChallengeGameState
{
	None,
	
	Init,
	Ready,
	Playing,
	EndPlay,
	Replaying,
	ReplayPlay,
	 
}
