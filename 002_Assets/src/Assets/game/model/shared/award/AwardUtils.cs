/*
 * Maps AwardType values to the lowercase strings used in award configs and back. The two switches
 * are exact inverses over the seven types, and anything else throws ArgumentOutOfRangeException.
 */
using System;

namespace Assets.game.model.shared.award
{
    public static class AwardUtils
    {
        /// <summary>
        /// An extension method, so it can be called as type.GetAwardTypeKey().
        /// </summary>
        public static string GetAwardTypeKey(this AwardType type)
        {
            switch (type)
            {
                case AwardType.Gold:
                    return "gold";
                case AwardType.Ticket:
                    return "ticket";
                case AwardType.Energy:
                    return "energy";
                case AwardType.Knife:
                    return "knife";
                case AwardType.Character:
                    return "character";
                case AwardType.Box:
                    return "box";
                case AwardType.Level:
                    return "level";
                default:
                    // Reached only for a cast integer that names no AwardType member.
                    throw new ArgumentOutOfRangeException("type", type.ToString());
            }
        }

        public static AwardType GetAwardType(string key)
        {
            // Case-sensitive: "Gold" or an empty string throws, which is what AwardDef hits when a
            // config omits type.
            switch (key)
            {
                case "gold":
                    return AwardType.Gold;
                case "ticket":
                    return AwardType.Ticket;
                case "energy":
                    return AwardType.Energy;
                case "knife":
                    return AwardType.Knife;
                case "character":
                    return AwardType.Character;
                case "box":
                    return AwardType.Box;
                case "level":
                    return AwardType.Level;
                default:
                    throw new ArgumentOutOfRangeException("key", key);
            }
        }
    }
}
