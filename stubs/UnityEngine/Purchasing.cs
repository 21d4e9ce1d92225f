// Stand-in for Unity IAP (UnityEngine.Purchasing): products with their store metadata; nothing is ever bought.
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public Product(decimal localizedPrice)
        {
            metadata = new ProductMetadata(localizedPrice);
        }

        public ProductMetadata metadata { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(decimal localizedPrice)
        {
            this.localizedPrice = localizedPrice;
        }

        public decimal localizedPrice { get; }
    }
}
