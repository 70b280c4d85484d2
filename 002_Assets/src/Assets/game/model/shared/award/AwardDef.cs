/*
 * Represents one award: count-based awards (gold, ticket, energy) use amount, while item and level
 * awards use awardKey. Instances come from the static factories, a config node or the empty
 * constructor, and ToString and Equals both branch on the same split. The amount is held in an
 * ObscuredInt rather than a plain int field.
 */
using System;
using Assets.game.model.item;
using CodeStage.AntiCheat.ObscuredTypes;
using OEPFramework;

namespace Assets.game.model.shared.award
{
    public class AwardDef : IEquatable<AwardDef>
    {
        private ObscuredInt _obscuredAmount;

        public AwardType type;
        public string awardKey;

        /// <summary>
        /// Converts implicitly to and from the ObscuredInt on each access, so callers see an
        /// ordinary int.
        /// </summary>
        public int amount
        {
            get { return _obscuredAmount; }
            set { _obscuredAmount = value; }
        }

        public static AwardDef NewGoldAward(int amount)
        {
            return new AwardDef {type = AwardType.Gold, amount = amount};
        }

        public static AwardDef NewTicketAward(int amount)
        {
            return new AwardDef {type = AwardType.Ticket, amount = amount};
        }

        public static AwardDef NewEnergyAward(int amount)
        {
            return new AwardDef {type = AwardType.Energy, amount = amount};
        }

        /// <summary>
        /// Key-based factories set only type and awardKey; amount is not assigned.
        /// </summary>
        public static AwardDef NewKnifeAward(string knife)
        {
            return new AwardDef {type = AwardType.Knife, awardKey = knife};
        }

        public static AwardDef NewCharacterAward(string character)
        {
            return new AwardDef {type = AwardType.Character, awardKey = character};
        }

        public static AwardDef NewBoxAward(string box)
        {
            return new AwardDef {type = AwardType.Box, awardKey = box};
        }

        public static AwardDef NewLevelAward(string level)
        {
            return new AwardDef {type = AwardType.Level, awardKey = level};
        }

        /// <summary>
        /// Only Box, Character and Knife are accepted; any other ItemType throws with the key and
        /// type in the message.
        /// </summary>
        public static AwardDef NewItemAward(string key, ItemType type)
        {
            switch (type)
            {
                case ItemType.Box:
                    return NewBoxAward(key);
                case ItemType.Character:
                    return NewCharacterAward(key);
                case ItemType.Knife:
                    return NewKnifeAward(key);
                default:
                    throw new Exception("Unknown item " + key + " of type " + type);
            }
        }


        public AwardDef()
        {
            
        }

        public AwardDef(RawNode config)
        {
            // An absent or unknown type string throws from AwardUtils.GetAwardType.
            type = AwardUtils.GetAwardType(config.GetString("type", ""));
            // A missing amount counts as 1.
            amount = config.GetInt("amount", 1);
            // The nested defaults give the priority knife, level, box, character: with only "box"
            // set the box key is used, and with none the key is empty. All four lookups run every
            // time because the inner calls are arguments.
            awardKey = config.GetString("knife", 
                        config.GetString("level",
                        config.GetString("box",
                        config.GetString("character", string.Empty))));
        }

        public override string ToString()
        {
            switch (type)
            {
                case AwardType.Gold:
                case AwardType.Ticket:
                case AwardType.Energy:
                    return string.Format("[{0}: amount={1}]", type, amount);
                case AwardType.Knife:
                    return string.Format("[{0}: knife={1}]", type, awardKey);
                case AwardType.Character:
                    return string.Format("[{0}: character={1}]", type, awardKey);
                case AwardType.Box:
                    return string.Format("[{0}: box={1}]", type, awardKey);
                case AwardType.Level:
                    return string.Format("[{0}: level={1}]", type, awardKey);
            }

            // Reached only for AwardType values outside the seven cases above.
            return base.ToString();
        }

        public bool Equals(AwardDef other)
        {
            // Expects a non-null other, since other.type is read first; matching types then
            // compare amount or awardKey by the same split as ToString.
            if (type != other.type) return false;

            switch (type)
            {
                    case AwardType.Gold:
                    case AwardType.Ticket:
                    case AwardType.Energy:
                        return amount == other.amount;
                    default:
                        return awardKey == other.awardKey;
                        
            }

        }
    }
}
