/*
 * Three pairings of map visibility with a manual or automatic unlock.
 */
namespace Assets.game
{
	public enum MissionMapUnlockMode
	{
		HidedWithManualUnlock,
		HidedWithAutoUnlock,
		VisibleWithAutoUnlock
	}
}
