namespace DraneTro.DropSystem
{
    /// <summary>
    /// What a DropBuilder may ask of the game while building; the game's context adds its own
    /// members, which its builders reach by casting.
    /// </summary>
    public interface IDropBuilderContext
    {
        /// <summary>
        /// From min (included) to max (excluded).
        /// </summary>
        int NextRandom(int min, int max);

        /// <summary>
        /// From min to max, both included.
        /// </summary>
        float NextRandom(float min, float max);
    }
}
