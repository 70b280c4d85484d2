namespace DraneTro.Arch.View
{
    public static class KeyExtensions
    {
        public static Key asKey(this string value)
        {
            return new Key(value);
        }
    }
}
