// Stand-in for the Dinero IAP service: the store's products with their prices; none is owned unless a test's call says so.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

namespace Dinero.IAP
{
    public class ProductManager
    {
        public static ProductManager Instance { get; } = new ProductManager();

        public Product[] Products { get; } = new[] { 0.99m, 1.99m, 2.99m, 4.99m, 9.99m, 19.99m, 3.99m }.Select(p => new Product(p)).ToArray();

        private readonly HashSet<string> _owned = new HashSet<string>();

        public bool IsOwned(string productId) => _owned.Contains(productId);

        public void SetOwned(string productId, bool owned)
        {
            if (owned) _owned.Add(productId); else _owned.Remove(productId);
        }
    }
}
