/*
 * Three alert box buttons: Close, Positive and Negative.
 */
namespace Assets.game.scenes.alertBox
{
	public enum AlertBoxButton
	{
		Close,
		Positive,
		Negative
	}
}
