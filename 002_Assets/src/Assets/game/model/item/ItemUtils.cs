/*
 * Converts between ItemRarity values and their lowercase config strings, and caches the list of
 * all rarities.
 */
using System;

namespace Assets.game.model.item
{
    public static class ItemUtils
    {
        /// <summary>
        /// Enum.GetValues runs once and the property hands out this same array, so writing into it
        /// changes it for every caller.
        /// </summary>
        private static readonly ItemRarity[] m_allitemRarities =
            (ItemRarity[]) Enum.GetValues(typeof (ItemRarity));

        public static ItemRarity[] AllItemRarities
        {
            get { return m_allitemRarities; }
        }

        public static ItemRarity GetRarity(string rarityStr)
        {
            // Matching is case-sensitive, so "Rare" or an empty string throws ArgumentException.
            switch (rarityStr)
            {
                case "common":
                    return ItemRarity.Common;
                case "rare":
                    return ItemRarity.Rare;
                case "epic":
                    return ItemRarity.Epic;
                default:
                    throw new ArgumentException(rarityStr, "rarityStr");
            }
        }

        public static string GetRarityKey(ItemRarity rarity)
        {
            // Inverse of GetRarity; a rarity outside the three named cases throws.
            switch (rarity)
            {
                case ItemRarity.Common:
                    return "common";
                case ItemRarity.Rare:
                    return "rare";
                case ItemRarity.Epic:
                    return "epic";
                default:
                    throw new ArgumentOutOfRangeException("Undefined rarity " + rarity, "rarity");
            }
        }
    }
}
