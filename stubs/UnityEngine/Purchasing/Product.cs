// Stand-in for Unity IAP's UnityEngine.Purchasing.Product: definition, metadata and the receipt of
// a completed purchase (none until one succeeds).
namespace UnityEngine.Purchasing
{
    public partial class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public string receipt { get; internal set; }

        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

        // Every product the stand-in store was initialized with may be bought (and then not paid).
        public bool availableToPurchase { get { return true; } }
    }
}
