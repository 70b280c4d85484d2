/*
 * Builds an AwardDef from a name string.
 */
using Assets.game.model.shared.award;

namespace Assets.game.logic.dropSystem
{
	public interface IAwardBuilder
	{
		AwardDef BuildAward(string name);
	}
}
