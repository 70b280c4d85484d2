// Stand-in for Unity IAP's UnityEngine.Purchasing.UnityPurchasing: initializes the stand-in store
// (StandInPurchasing) with the builder's products; the listener hears back on the next frame.
namespace UnityEngine.Purchasing
{
    public static partial class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInPurchasing.Initialize(listener, builder.products);
        }
    }
}
