/*
 * Roll directions: None is zero, then four straight and four diagonal directions.
 */
using UnityEngine;

public enum RollDirection
{
	None,
	Right,
	Left,
	Top,
	Down,
	TopRight,
	TopLeft,
	DownLeft,
	DownRight,
}
