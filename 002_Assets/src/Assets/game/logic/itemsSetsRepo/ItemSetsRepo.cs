/*
 * Wraps an ItemSetsDef and exposes its sets array directly, the array's length, and a lookup by
 * key.
 */
using System;
using Assets.game.model.itemSet;

namespace Assets.game.logic.itemsSetsRepo
{
    public class ItemSetsRepo
    {
        private readonly ItemSetsDef m_def;

        public int setsCount => m_def.sets.Length;

        public ItemSetsRepo(ItemSetsDef def)
        {
            m_def = def;
        }

        public ItemSetDef[] GetItemsSets()
        {
            return m_def.sets;
        }

        public ItemSetDef GetItemSet(string key)
        {
            // Returns the first set whose key equals key, or null when none does.
            return Array.Find(m_def.sets, s => s.key == key);
        }
    }
}
