// Stand-in for Unity IAP's UnityEngine.Purchasing.StandardPurchasingModule: the module handle
// passed to ConfigurationBuilder; the stand-in store behind it is StandInPurchasing.
namespace UnityEngine.Purchasing
{
    public partial class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule s_instance;

        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance()
        {
            if (s_instance == null)
                s_instance = new StandardPurchasingModule();
            return s_instance;
        }
    }
}
