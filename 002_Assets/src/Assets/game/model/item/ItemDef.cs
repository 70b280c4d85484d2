/*
 * Holds one item's definition, built from its config node, with the key and type supplied by the
 * caller.
 */
using Assets.game.model.shared.price;
using OEPFramework;

namespace Assets.game.model.item
{
    public class ItemDef
    {
        public readonly string key;
        public ItemType type { get; set; }
        public ItemRarity rarity;
        public string icon;
        public PriceDef price;
        public bool visibleInCollection;
        public bool visibleInRoulette;

        /// <summary>
        /// Leaves key null and every other field at its default.
        /// </summary>
        public ItemDef()
        {
            
        }

        public ItemDef(string key, ItemType type, RawNode config)
        {
            this.key = key;
            this.type = type;
            this.icon = config.GetString("icon", "");
            // A missing rarity means "common"; any value other than common, rare or epic throws
            // from ItemUtils.GetRarity.
            this.rarity = ItemUtils.GetRarity(config.GetString("rarity", "common"));
            this.price = config.CheckKey("price") ? new PriceDef(config.GetNode("price")) : PriceDef.NewNone();
            this.visibleInCollection = config.GetBool("collection_visible", true);
            this.visibleInRoulette = config.GetBool("roulette_visible", true);
        }
    }
}
