/// <summary>
/// Game modes; None is zero, so an unset field reads None.
/// </summary>
public enum GameModeEnum
{
	None,
	
	Score,
	Speed,
	
	Challenge,
	Replay,
	ChallengeRespond,
}
