/*
 * Seven award kinds, covering currencies, items and levels.
 */
namespace Assets.game.model.shared.award
{
	public enum AwardType
	{
		Gold,
		Ticket,
		Energy,
		Knife,
		Character,
		Box,
		Level
	}
}
