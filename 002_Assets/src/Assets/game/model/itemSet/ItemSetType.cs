/*
 * Item set categories, named in upper case: KNIFE, BOX and CHAR.
 */
namespace Assets.game.model.itemSet
{
	public enum ItemSetType
	{
		KNIFE,
		BOX,
		CHAR
	}
}
