using UnityEngine;

public enum ShowEnum
{
	/// <summary>
	/// MainUI is 0, so an unset field reads MainUI; None follows Game, so no value moves.
	/// </summary>
	MainUI,
	Game,
	None,

}
