// Stand-in for Unity IAP's UnityEngine.Purchasing.StandardPurchasingModule: the module handle
// passed to ConfigurationBuilder; the store behind it is StandInPurchasing.
namespace UnityEngine.Purchasing
{
    public partial class StandardPurchasingModule : IPurchasingModule
    {
        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}
