/*
 * Fade modes that combine in and out, several of them tied to a collision.
 */
using UnityEngine;


public enum FadeInOutStatus
{
	In,
	Out,
	InOut,
	In_OutAfterCollision,
	InAfterCollision,
	OutAfterCollision,
	InOutAfterCollision
}
