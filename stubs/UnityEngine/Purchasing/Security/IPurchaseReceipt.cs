// Stand-in for Unity IAP's UnityEngine.Purchasing.Security.IPurchaseReceipt: one validated purchase in a receipt.
namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
    }
}
