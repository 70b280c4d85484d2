/*
 * Three item categories: Character, Box and Knife.
 */
namespace Assets.game.model.item
{
	public enum ItemType
	{
		Character,
		Box,
		Knife
	}
}
