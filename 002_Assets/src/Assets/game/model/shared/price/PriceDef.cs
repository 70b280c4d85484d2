using OEPFramework;

namespace Assets.game.model.shared.price
{
    /// <summary>
    /// What an item costs: a price type and, for gold, tickets and ads, an amount. Real and None
    /// prices leave the amount at 0.
    /// </summary>
    public class PriceDef
    {
        public PriceType type;
        public int amount;

        public static PriceDef NewNone()
        {
            return new PriceDef {type = PriceType.None};
        }

        public static PriceDef NewReal()
        {
            return new PriceDef {type = PriceType.Real};
        }

        public static PriceDef NewGold(int amount)
        {
            return new PriceDef {type = PriceType.Gold, amount = amount};
        }

        public static PriceDef NewTicket(int amount)
        {
            return new PriceDef {type = PriceType.Ticket, amount = amount};
        }

        public PriceDef()
        {

        }

        /// <summary>
        /// Reads {"type": "gold", "amount": 100}. A missing or unknown type throws, as
        /// PriceUtils.GetPriceType does; a missing amount reads as 0.
        /// </summary>
        public PriceDef(RawNode config)
        {
            type = PriceUtils.GetPriceType(config.GetString("type", ""));
            amount = config.GetInt("amount");
        }
    }
}
