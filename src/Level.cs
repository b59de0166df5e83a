/*
 * Levels; None is zero, then AppInit, Room and Challenge as one to three.
 */
using UnityEngine;

public enum Level
{
	None,
	AppInit,
	Room,
	Challenge,
}
