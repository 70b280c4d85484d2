/*
 * Exposes reactive flags about the account's item sets. A set counts as collected when every item
 * in it is owned, and as grabbed when its key is in the account's grabbed list. newItemSets is the
 * number of collected sets not yet grabbed. Per-set atoms are built on first request and cached by
 * set key, so repeated queries for one set return the same atom, and newItemSets reads those same
 * cached atoms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.model.itemSet;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.interators
{
    public class SetsInteractor
    {
        public IAtom<int> newItemSets { get; private set; }
        
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemSetsRepo itemSetsRepo = Locator.Resolve<ItemSetsRepo>();
        
        /// <summary>
        /// Both caches are keyed by ItemSetDef.key. The string and def overloads share them, so
        /// either lookup for one set yields the same atom.
        /// </summary>
        private readonly Dictionary<string, IAtom<bool>> m_collectedAtoms = new Dictionary<string, IAtom<bool>>();
        private readonly Dictionary<string, IAtom<bool>> m_grabbedAtoms = new Dictionary<string, IAtom<bool>>();
        
        #region Constructors: public

        public SetsInteractor()
        {
            // Collected sets minus grabbed sets, floored at zero: 5 collected and 3 grabbed gives
            // 2, while 1 collected and 3 grabbed gives 0 rather than -2.
            newItemSets = Atom.Func(() =>
            {
                var collectedCount = itemSetsRepo
                    .GetItemsSets()
                    .Count(o => IsCollected(o).value);
                var grabbedCount = m_account.grabbedSets.value.Length;
                return Math.Max(0, collectedCount - grabbedCount);
            });
        }

        #endregion
        
        #region Methods: public

        public IAtom<bool> IsCollected(string itemSet)
        {
            var def = itemSetsRepo.GetItemSet(itemSet);
            return IsCollected(def);
        }

        public IAtom<bool> IsCollected(ItemSetDef itemSetDef)
        {
            IAtom<bool> atom;
            if (!m_collectedAtoms.TryGetValue(itemSetDef.key, out atom))
            {
                // True only when every listed item is owned. A set with no items counts as
                // collected because All returns true on an empty sequence.
                atom = Atom.Func(() =>
                {
                    return itemSetDef.items.All(k =>
                    {
                        switch (k.type)
                        {
                            case ItemSetType.KNIFE:
                                return m_account.HasKnife(k.key);
                            case ItemSetType.BOX:
                                return m_account.HasBox(k.key);
                            case ItemSetType.CHAR:
                                return m_account.HasCharacter(k.key);
                            default:
                                // An item type outside the three cases throws when the atom is
                                // evaluated, not when it is created.
                                throw new ArgumentException();
                        }
                    });
                });
                m_collectedAtoms.Add(itemSetDef.key, atom);
            }

            return atom;
        }
        
        public IAtom<bool> IsGrabbed(ItemSetDef itemSetDef)
        {
            return IsGrabbed(itemSetDef.key);
        }

        public IAtom<bool> IsGrabbed(string itemSet)
        {
            IAtom<bool> atom;
            if (!m_grabbedAtoms.TryGetValue(itemSet, out atom))
            {
                atom = Atom.Func(() =>
                {
                    return m_account.grabbedSets.value.Contains(itemSet);
                });
                m_grabbedAtoms.Add(itemSet, atom);
            }

            return atom;
        }
        #endregion
    }
}
