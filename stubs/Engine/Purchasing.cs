// Stand-in for Unity In-App Purchasing (UnityEngine.Purchasing), a billing stand-in written for this project:
// not Unity's code and no store. It lists the products the builder added and answers every purchase unpaid,
// through OnPurchaseFailed. Only a test sets UnityPurchasing.testStorePays, to have a purchase go through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IStoreExtension { }
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, Unknown }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	/// <summary>A product's identifiers in each store.</summary>
	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, string store) { ids[store] = id; }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class ProductDefinition { public string id; }
	public class ProductMetadata { public string localizedPriceString; }

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs { public Product purchasedProduct; }

	public class PurchaseFailureDescription
	{
		public string productId;
		public PurchaseFailureReason reason;
		public string message;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool, string> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IDetailedStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureDescription failureDescription);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The type and store IDs are ignored, and every product gets the fixed price "$3.99"
			// at once. Unity fills metadata from the store.
			products.all.Add(new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata { localizedPriceString = "$3.99" }, availableToPurchase = true });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>False: the store takes no payment. Only a test's own call sets it.</summary>
		public static bool testStorePays;

		public static void Initialize(IDetailedStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder.products);
			// OnInitialized runs before Initialize returns, whereas Unity reports initialization
			// later, after the store answers.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IDetailedStoreListener listener;
			public ProductCollection products { get; }

			public Store(IDetailedStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				// ProcessPurchase's result is discarded, so returning Pending leaves nothing
				// pending here, unlike Unity, which holds the transaction until it is confirmed.
				if (testStorePays) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, new PurchaseFailureDescription { productId = product.definition.id, reason = PurchaseFailureReason.PaymentDeclined, message = "the stand-in store takes no payment" });
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			/// <summary>There is nothing to restore.</summary>
			public void RestoreTransactions(Action<bool, string> callback) { callback(true, null); }
		}
	}
}
