using UnityEngine;

namespace DraneTro.DropSystem
{
    /// <summary>
    /// One kind of drop, as an asset; DropSystem finds it by its asset name.
    /// </summary>
    public abstract class DropBuilder : ScriptableObject
    {
        /// <summary>
        /// Whether Build would give something now.
        /// </summary>
        public abstract bool HasDrop(IDropBuilderContext context);

        /// <summary>
        /// The drop; throws NoDropException when there is none.
        /// </summary>
        public abstract object Build(IDropBuilderContext context);
    }
}
