namespace DraneTro.Arch.View
{
    /// <summary>
    /// Key for a model that exists once in the app: the full name of its type.
    /// </summary>
    public static class GlobalKey
    {
        public static Key Of<T>()
        {
            return new Key(typeof(T).FullName);
        }
    }
}
