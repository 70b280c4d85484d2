/*
 * Reads collection sets: each top-level config key becomes an ItemSetDef, whose set entries name
 * the items it contains and whose award node gives the reward. Each entry's type string maps to
 * ItemSetType, and an unknown type throws ArgumentException out of the constructor.
 */
using System;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.itemSet
{
    public class ItemSetsDef
    {
        public ItemSetDef[] sets;

        public ItemSetsDef(RawNode config)
        {
            var dictionary = config.dictionary;
            // One slot per config key, filled in dictionary enumeration order.
            sets = new ItemSetDef[dictionary.Count];
            int n = 0;
            foreach (var kvp in dictionary)
                sets[n++] = new ItemSetDef(kvp.Key, config.GetNode(kvp.Key));
        }
    }

    public class ItemSetDef
    {
        public String key;
        public String name;
        public String preview;
        public ItemSetTypeDef[] items;
        public AwardDef reward;

        /// <summary>
        /// Leaves all fields null.
        /// </summary>
        public ItemSetDef()
        {
            
        }

        public ItemSetDef(string key, RawNode config)
        {
            this.key = key;
            this.name = config.GetString("name", "");
            this.preview = config.GetString("preview", "");
            // Entries come from the "set" array, not from an "items" key.
            this.items = config.GetArray("set", (RawNode raw) => new ItemSetTypeDef(raw));
            this.reward = new AwardDef(config.GetNode("award"));
        }
    }

    public class ItemSetTypeDef
    {
        public String key;
        public ItemSetType type;

        public ItemSetTypeDef(RawNode config)
        {
            this.key = config.GetString("key", "");
            // A missing type reads as an empty string and therefore throws, so every set entry
            // needs one of knife, box or char.
            this.type = StringToType(config.GetString("type", ""));
        }

        private ItemSetType StringToType(String s)
        {
            switch (s)
            {
                case "knife": return ItemSetType.KNIFE;
                case "box": return ItemSetType.BOX;
                case "char": return ItemSetType.CHAR;
                default: throw new ArgumentException("Тип " + s + " не потдерживается в сетах коллекций. Используйте только knife или box");
            }
        }
    }
}
