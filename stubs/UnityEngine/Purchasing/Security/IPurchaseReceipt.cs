// Stand-in for Unity IAP's UnityEngine.Purchasing.Security.IPurchaseReceipt: one validated purchase in a receipt.
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        string transactionID { get; }
        DateTime purchaseDate { get; }
    }
}
