// Stand-in for Unity IAP's UnityEngine.Purchasing.ProductDefinition: a product's id, store id and type.
namespace UnityEngine.Purchasing
{
    public partial class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type, bool enabled = true)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
            this.enabled = enabled;
        }

        public ProductDefinition(string id, ProductType type)
            : this(id, id, type)
        {
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public bool enabled { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ProductDefinition;
            return other != null && id == other.id;
        }

        public override int GetHashCode() { return id == null ? 0 : id.GetHashCode(); }
    }
}
