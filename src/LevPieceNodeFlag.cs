/*
 * Level piece node flags with sequential values zero to eight, not bit flags, so they cannot be
 * combined.
 */
using UnityEngine;

public enum LevPieceNodeFlag
{
	None,
	
	PieceNodeAddB,
	PieceNodeAddC,
	PieceNodeAddD,
	PieceNodeAddE,
	PieceNodeAddF,
	PieceNodeAddG,
	PieceNodeAddH,
	RemoveG,
	
}
