/*
 * Builds the item catalogue from three config sections (knives, characters and boxes), where each
 * section's keys are item keys and its values are their configs.
 */
using System.Collections.Generic;
using OEPFramework;

namespace Assets.game.model.item
{
    public class ItemRepoDef
    {
        public ItemDef[] knives;
        public ItemDef[] characters;
        public ItemDef[] boxes;

        public ItemRepoDef(RawNode config)
        {
            knives = ReadItemDefs(config.GetNode("knives"), ItemType.Knife);
            characters = ReadItemDefs(config.GetNode("characters"), ItemType.Character);
            boxes = ReadItemDefs(config.GetNode("boxes"), ItemType.Box);
        }

        private static ItemDef[] ReadItemDefs(RawNode config, ItemType itemType)
        {
            Dictionary<string, object> dictionary = config.dictionary;
            // Sized from the entry count so each slot is filled once; order follows the
            // dictionary's enumeration, and the item type comes from the section, not from the
            // item config.
            ItemDef[] defs = new ItemDef[dictionary.Count];
            int n = 0;
            foreach (KeyValuePair<string, object> kvp in dictionary)
            {
                defs[n++] = new ItemDef(kvp.Key, itemType, config.GetNode(kvp.Key));
            }
            return defs;
        }
    }
}
