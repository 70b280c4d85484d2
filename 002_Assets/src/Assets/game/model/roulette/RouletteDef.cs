/*
 * Describes a roulette as categories of items, parsed from config arrays or built empty by the
 * parameterless constructors. Each category passes its own name and type down, so every item
 * carries its category's type and a name prefixed with the category name.
 */
using System;
using OEPFramework;

namespace Assets.game.model.roulette
{
    [Serializable]
    public class RouletteCategoryDef
    {
        public string name;
        public string type;
        public string[] rarities;
        public RouletteItemDef[] items;

        public RouletteCategoryDef()
        {
            // Starts with an empty array rather than null, so code iterating items works on a
            // default instance; rarities stays null.
            this.items = new RouletteItemDef[0];
        }

        public RouletteCategoryDef(RawNode config)
        {
            this.name = config.GetString("name", "");
            this.type = config.GetString("type", "");
            this.rarities = config.GetStringArray("rarities");
            RawNode itemsConfig = config.GetNode("items");
            // Sized from the items node's element count.
            this.items = new RouletteItemDef[itemsConfig.array.Count];
            for (int i = 0; i < items.Length; i++)
            {
                this.items[i] = new RouletteItemDef(itemsConfig.GetNode(i), this.name, type);
            }
        }
    }

    [Serializable]
    public class RouletteItemDef
    {
        public string name;
        public string type;
        public string amountType;
        public float amount;
        public float amountMin;
        public float amountMax;
        public string rarity;

        public RouletteItemDef()
        {
            
        }

        public RouletteItemDef(RawNode config, string namePrefix, string type)
        {
            this.type = type;
            // No separator is added: category "coins" with item "big" gives "coinsbig", and an
            // unnamed item gives "coinsd".
            this.name = namePrefix + config.GetString("name", "d");
            // Defaults are amount type "single" and amount 1; amount_min and amount_max are read
            // with no default given.
            this.amountType = config.GetString("amount_type", "single");
            this.amount = config.GetFloat("amount", 1);
            this.amountMin = config.GetFloat("amount_min");
            this.amountMax = config.GetFloat("amount_max");
            this.rarity = config.GetString("rarity", "");
        }
    }

    [Serializable]
    public class RouletteDef
    {
        public string key;
        public RouletteCategoryDef[] categories;

        public RouletteDef()
        {
            // Empty rather than null, like the category constructor.
            this.categories = new RouletteCategoryDef[0];
        } 

        public RouletteDef(RawNode config)
        {
            this.key = config.GetString("key", "");
            RawNode categoriesConfig = config.GetNode("categories");
            this.categories = new RouletteCategoryDef[categoriesConfig.array.Count];
            for (int i = 0; i < categories.Length; i++)
            {
                this.categories[i] = new RouletteCategoryDef(categoriesConfig.GetNode(i));
            }
        }
    }
}
