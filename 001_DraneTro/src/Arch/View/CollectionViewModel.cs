using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Async;

namespace DraneTro.Arch.View
{
    public class CollectionViewModel : ICollectionViewModel
    {
        private readonly IAtom<IHasKey[]> m_items;

        public CollectionViewModel(IAtom<IHasKey[]> items, IViewResolver resolver)
        {
            m_items = items;
            this.resolver = resolver;
        }

        /// <summary>
        /// The builder is memoized: it runs again only when atoms it read change.
        /// </summary>
        public CollectionViewModel(Func<IHasKey[]> items, IViewResolver resolver)
            : this(Atom.Func(items), resolver)
        {
        }

        /// <summary>
        /// Prefabs come from the AttachView / AttachViewResolver attributes of the item classes.
        /// </summary>
        public CollectionViewModel(Func<IHasKey[]> items)
            : this(items, AttributeViewResolver.Instance)
        {
        }

        /// <summary>
        /// Items that are IHasVisibility and not visible are left out.
        /// </summary>
        public virtual IEnumerable<IHasKey> items
        {
            get { return m_items.value.Where(o => !(o is IHasVisibility) || ((IHasVisibility)o).visible).ToArray(); }
        }

        public IViewResolver resolver { get; private set; }
    }
}
