/*
 * Whether to disable after reverse, after forward, or not at all; numbered -1 to 1.
 */
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
}
