/*
 * Translates between PriceType and its config strings in both directions, throwing
 * ArgumentOutOfRangeException for anything outside the six-entry table.
 */
using System;

namespace Assets.game.model.shared.price
{
    public static class PriceUtils
    {
        public static PriceType GetPriceType(string key)
        {
            // Matching is exact and case-sensitive; only FacebookConnect uses camelCase
            // "facebookConnect", so "facebookconnect" throws.
            switch (key)
            {
                case "none":
                    return PriceType.None;
                case "real":
                    return PriceType.Real;
                case "gold":
                    return PriceType.Gold;
                case "ticket":
                    return PriceType.Ticket;
                case "ads":
                    return PriceType.Ads;
                case "facebookConnect":
                    return PriceType.FacebookConnect;
                default:
                    // Only the parameter name is passed, so the exception message does not include
                    // the rejected string.
                    throw new ArgumentOutOfRangeException("key");
            }
        }

        public static string GetPriceTypeKey(PriceType type)
        {
            // Inverse of GetPriceType: each key returned here parses back to the same type.
            switch (type)
            {
                case PriceType.None:
                    return "none";
                case PriceType.Real:
                    return "real";
                case PriceType.Gold:
                    return "gold";
                case PriceType.Ticket:
                    return "ticket";
                case PriceType.Ads:
                    return "ads";
                case PriceType.FacebookConnect:
                    return "facebookConnect";
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
