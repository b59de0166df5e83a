using UnityEngine;

public enum ShowEnum
{
	/// <summary>
	/// No None member: MainUI is 0, so an unset field reads MainUI.
	/// </summary>
	MainUI,
	Game,

}
