/*
 * Lets a command handler supply a wrapper; callers receive an object and must cast it.
 */
namespace Assets.game
{
	public interface IHasWrapper
	{
		object CreateWrapper();
	}
}
