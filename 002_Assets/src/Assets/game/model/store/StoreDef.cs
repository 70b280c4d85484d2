/*
 * Reads store entries: each top-level config key becomes a StoreItemDef holding that key and its
 * amount.
 */
using System;
using System.Collections.Generic;
using OEPFramework;

namespace Assets.game.model.store
{
    public class StoreDef
    {
        public StoreItemDef[] items;

        public StoreDef(RawNode config)
        {
            Dictionary<string, object> dictionary = config.dictionary;
            // Array order follows the dictionary's enumeration.
            items = new StoreItemDef[dictionary.Count];
            int n = 0;
            foreach (KeyValuePair<String, System.Object> entry in dictionary)
            {
                // Unlike the other readers here, this fetches the node with an explicit '/'
                // separator argument.
                items[n++] = new StoreItemDef(entry.Key, config.GetNode(entry.Key, '/'));
            }
        }
    }

    public class StoreItemDef
    {
        public string key;
        public int amount;

        public StoreItemDef(string key, RawNode config)
        {
            this.key = key;
            this.amount = config.GetInt("amount");
        }
    }
}
