using System;

namespace DraneTro.Unity {
    /// <summary>
    /// An object with an end of life: Drop ends it once and raises dropping.
    /// </summary>
    public interface IDroppable {
        bool dropped { get; }

        event Action dropping;

        void Drop();
    }
}
