/*
 * Signed play-direction values: negative reverse, positive forward, zero toggle.
 */
namespace AnimationOrTween
{
 
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
