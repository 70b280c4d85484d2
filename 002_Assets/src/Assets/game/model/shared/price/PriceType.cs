/*
 * Six price kinds: None, Real, Ads, Gold, Ticket and FacebookConnect.
 */
namespace Assets.game.model.shared.price
{
	public enum PriceType
	{
		None,
		Real,
		Ads,
		Gold,
		Ticket,
		FacebookConnect
    }
}
