// Stand-in for Unity IAP's UnityEngine.Purchasing enums: product types, failure reasons, processing results.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }
}
