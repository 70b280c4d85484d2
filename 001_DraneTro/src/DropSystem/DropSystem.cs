using UnityEngine;

namespace DraneTro.DropSystem
{
    /// <summary>
    /// The drop builders of the game, looked up by asset name (e.g. "Roulette", "WoodenChest").
    /// </summary>
    [CreateAssetMenu(fileName = "DropSystem", menuName = "DraneTro/Drop System/Drop System")]
    public class DropSystem : ScriptableObject
    {
        [SerializeField, NotNull] private DropBuilder[] m_builders = new DropBuilder[0];

        /// <summary>
        /// The first builder with that name; an unknown name throws NoDropException.
        /// </summary>
        public DropBuilder GetDrop(string name)
        {
            foreach (var builder in m_builders)
            {
                if (builder.name == name)
                    return builder;
            }

            throw new NoDropException(name);
        }
    }
}
