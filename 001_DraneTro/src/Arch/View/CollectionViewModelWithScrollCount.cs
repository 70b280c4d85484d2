/*
 * Caps a collection at the first scrollCount of its visible items, reading the count again on each
 * get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Async;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Collection whose list shows only its first scrollCount items.
    /// </summary>
    public class CollectionViewModelWithScrollCount : CollectionViewModel
    {
        public CollectionViewModelWithScrollCount(Func<IHasKey[]> items, IAtom<int> scrollCount, IViewResolver resolver)
            : base(items, resolver)
        {
            m_scrollCount = scrollCount;
        }

        private readonly IAtom<int> m_scrollCount;

        public override IEnumerable<IHasKey> items
        {
            // Take runs on the list that is already filtered; a count of 0 or less gives no items.
            // For example, 10 visible items with a count of 4 show items 0 to 3.
            get { return base.items.Take(m_scrollCount.value).ToArray(); }
        }
    }
}
