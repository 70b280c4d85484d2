namespace DraneTro.Arch.View
{
    /// <summary>
    /// Keyed view model; two models with the same key are equal, so set operations such as Union
    /// keep one item per key.
    /// </summary>
    public abstract class ViewModel : IHasKey
    {
        protected ViewModel(Key key)
        {
            this.key = key;
        }

        public Key key { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ViewModel;
            return other != null && other.key == key;
        }

        public override int GetHashCode()
        {
            return key.GetHashCode();
        }
    }
}
