// Stand-in for Unity IAP (UnityEngine.Purchasing): a local billing service that answers unpaid unless a test sets PurchasesPay.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		NonConsumable = 1
	}

	public enum PurchaseProcessingResult
	{
		Complete = 0
	}

	public enum PurchaseFailureReason
	{
		ProductUnavailable = 2,
		PaymentDeclined = 5
	}

	public enum InitializationFailureReason
	{
		NoProductsAvailable = 1
	}

	public class ProductMetadata
	{
		internal ProductMetadata(string priceString)
		{
			localizedPriceString = priceString;
		}

		public string localizedPriceString { get; private set; }
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id)
		{
			this.id = id;
		}

		public string id { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
	}

	public class ProductCollection
	{
		private readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

		internal void Add(Product product)
		{
			byId[product.definition.id] = product;
		}

		public Product WithID(string id)
		{
			Product product;
			return id != null && byId.TryGetValue(id, out product) ? product : null;
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; private set; }
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			// The product type is dropped here, while Unity IAP keeps it in the product's
			// definition.
			definitions.Add(new ProductDefinition(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static UnityPurchasing()
		{
			EngineHost.Resetting += () => PurchasesPay = false;
		}

		// Host side: only a test's own call sets this; while false every purchase ends unpaid.
		public static bool PurchasesPay { get; set; }

		// The price the store lists for every product (US dollars).
		private const decimal Price = 0.99m;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.definitions.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			Store store = new Store(listener);
			string price = Price.ToString("C", CultureInfo.GetCultureInfo("en-US"));
			foreach (ProductDefinition definition in builder.definitions)
			{
				store.products.Add(new Product(definition, new ProductMetadata(price)));
			}
			// The listener hears the outcome before Initialize returns, whereas Unity IAP
			// initializes asynchronously and calls the listener back later.
			listener.OnInitialized(store, store);
		}

		private class Store : IStoreController, IExtensionProvider
		{
			private readonly IStoreListener listener;

			public Store(IStoreListener listener)
			{
				this.listener = listener;
				products = new ProductCollection();
			}

			public ProductCollection products { get; private set; }

			public void InitiatePurchase(string productId)
			{
				// Every outcome reaches the listener within this call, while Unity IAP reports a
				// purchase later, once the store's own payment flow ends.
				Product product = products.WithID(productId);
				if (product == null)
				{
					listener.OnPurchaseFailed(new Product(new ProductDefinition(productId), null), PurchaseFailureReason.ProductUnavailable);
				}
				else if (!PurchasesPay)
				{
					Debug.Log("Store stand-in: " + productId + " not paid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
				else
				{
					Debug.Log("Store stand-in: " + productId + " paid");
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
			}
		}
	}
}
