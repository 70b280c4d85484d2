/*
 * Scriptable drop asset that awards one configured item the account does not own yet. The pick is
 * either random or the first eligible entry in array order. Both HasDrop and Build cast the
 * context to DropBuilderContext to query ownership, so any other context type fails the cast. An
 * empty m_items array, or one where every item is owned, makes HasDrop false, and Build then
 * throws NoDropException.
 */
using System;
using System.Linq;
using DraneTro.DropSystem;
using Assets.game.model.item;
using UnityEngine;
using Assets.game.model.shared.award;

namespace Assets.game.logic.dropSystem
{
    [CreateAssetMenu(fileName = "Item", menuName = "DraneTro/Drop System/Game/Item Drop", order = 1000)]
    public sealed class ItemDropBuilder : DropBuilder
    {
        private enum Order
        {
            Sequence, Random
        }

        [Serializable]
        private class Item
        {
            public string key;
            public ItemType type;
        }

        [SerializeField]
        private Item[] m_items;
        [SerializeField]
        private Order m_order = Order.Random;

        public override bool HasDrop(IDropBuilderContext context)
        {
            DropBuilderContext goiContext = (DropBuilderContext) context;
            return m_items.Any(it => IsDroppable(goiContext, it.key, it.type));
        }

        public override object Build(IDropBuilderContext context)
        {
            if (!HasDrop(context))
                throw new NoDropException(name);

            DropBuilderContext goiContext = (DropBuilderContext) context;
            // The HasDrop check above guarantees at least one entry here, so the index below is
            // always in range.
            var droppable = m_items.Where(it => IsDroppable(goiContext, it.key, it.type)).ToList();

            // The exclusive upper bound keeps a random index below Count. For example, three
            // eligible items give 0, 1 or 2. Sequence always takes index 0, the first unowned
            // item.
            int index = (m_order == Order.Random ? goiContext.NextRandom(0, droppable.Count) : 0);
            Item item = droppable[index];
            return AwardDef.NewItemAward(item.key, item.type);
        }

        private bool IsDroppable(DropBuilderContext context, string itemName, ItemType itemType)
        { return !context.HasItem(itemName, itemType); }
    }
}
