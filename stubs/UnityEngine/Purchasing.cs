// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: only the members Purchaser
// calls. Products initialise at once; every purchase fails unless a test's own call sets
// UnityPurchasing.purchasesPayForTests.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IPurchasingModule { }
	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }

	/// <summary>A product's id in each store.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (string s in stores) byStore[s] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public sealed class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public sealed class Product
	{
		public ProductDefinition definition { get; internal set; }
		public bool availableToPurchase { get { return true; } }
	}

	public sealed class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public sealed class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public sealed class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule module = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return module; }
	}

	public sealed class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		/// <summary>The store of this platform (Android: Google Play) takes its own id.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId;
			if (!storeIDs.byStore.TryGetValue(GooglePlay.Name, out storeId)) storeId = id;
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = storeId, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Set only by a test's own call: purchases then pay. Otherwise every purchase fails.</summary>
		public static bool purchasesPayForTests;

		/// <summary>The ids the store was asked to charge, in order.</summary>
		public static readonly List<string> requestedStoreIds = new List<string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new Store(listener, builder.products), new Extensions());
		}

		sealed class Extensions : IExtensionProvider { }

		sealed class Store : IStoreController
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; private set; }

			public Store(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(Product product)
			{
				requestedStoreIds.Add(product.definition.storeSpecificId);
				if (purchasesPayForTests) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
