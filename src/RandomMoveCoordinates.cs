/*
 * Choice of axes for a random move: none, one of three planes, or all three.
 */
using UnityEngine;


public enum RandomMoveCoordinates
{
	None,
	XY,
	XZ,
	YZ,
	XYZ
}
