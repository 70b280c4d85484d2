namespace DraneTro.Arch.View
{
    /// <summary>
    /// Turns strings into view keys.
    /// </summary>
    public static class KeyExtensions
    {
        public static Key asKey(this string value)
        {
            return new Key(value);
        }
    }
}
