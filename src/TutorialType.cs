/*
 * Tutorial steps; None is zero, the value of an unset field.
 */
using UnityEngine;

public enum TutorialType
{
	None,
	Turn,
	Jump,
	JumpOnToRail,
	LandScore,
	Ducking,
	Speed,
	Magne,

}
