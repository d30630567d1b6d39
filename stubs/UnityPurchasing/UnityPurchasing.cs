// Stand-in for Unity IAP (UnityEngine.Purchasing): lists the configured products; every purchase is
// declined unless a test's own call sets UnityPurchasing.TestPays. No store, no prices, no money.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseFailureReason { UserCancelled, PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public enum InitializationFailureReason { }

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}

		public string id { get; }
		public string storeSpecificId { get; }
	}

	/// <summary>What the store tells about a product. The stand-in store knows no prices, so the
	/// strings stay empty and the game falls back to its own price table.</summary>
	public class ProductMetadata
	{
		public string localizedPriceString { get; internal set; } = "";
		public string isoCurrencyCode { get; internal set; } = "";
		// Typed as its caller uses it (MyUnityIAP.cs assigns it to a double).
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata();
		}

		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase => true;
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		readonly List<Product> _products = new List<Product>();

		internal void Add(Product p) => _products.Add(p);

		/// <summary>The product with this id (or store id), null when none was configured.</summary>
		public Product WithID(string id)
		{
			foreach (Product p in _products)
			{
				if (p.definition.id == id || p.definition.storeSpecificId == id)
					return p;
			}
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();
		StandardPurchasingModule() { }
		public static StandardPurchasingModule Instance() => _instance;
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Set only by a test's own call: when true, a purchase is paid and delivered
		/// through ProcessPurchase with a receipt; otherwise it ends in OnPurchaseFailed.</summary>
		public static bool TestPays;

		/// <summary>Lists the builder's products and reports the store as ready at once.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener);
			foreach (ProductDefinition d in builder.products)
			{
				if (store.products.WithID(d.id) == null)
					store.products.Add(new Product(d));
			}
			listener.OnInitialized(store, store);
		}

		sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener _listener;
			static int _transactions;

			public StandInStore(IStoreListener listener) { _listener = listener; }

			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product)
			{
				if (product == null)
					return;
				if (!TestPays)
				{
					_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				_transactions++;
				product.transactionID = "TEST." + _transactions.ToString("D4") + "." + DateTime.UtcNow.Ticks;
				product.receipt = MakeReceipt(product);
				_listener.ProcessPurchase(new PurchaseEventArgs(product));
			}

			static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

			// Receipt in the store's nesting: {"Store","TransactionID","Payload":"{json,signature}"},
			// where "json" is the order as a string holding the purchase token.
			static string MakeReceipt(Product product)
			{
				var order = new Dictionary<string, object>
				{
					{ "orderId", product.transactionID },
					{ "productId", product.definition.storeSpecificId },
					{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
					{ "purchaseState", 0 },
					{ "purchaseToken", "test-token-" + Guid.NewGuid().ToString("N") },
				};
				var payload = new Dictionary<string, object>
				{
					{ "json", JsonSerializer.Serialize(order, Plain) },
					{ "signature", "" },
				};
				var receipt = new Dictionary<string, object>
				{
					{ "Store", "GooglePlay" },
					{ "TransactionID", product.transactionID },
					{ "Payload", JsonSerializer.Serialize(payload, Plain) },
				};
				return JsonSerializer.Serialize(receipt, Plain);
			}

			public T GetExtension<T>()
			{
				if (this is T ext)
					return ext;
				return default(T);
			}

			// Nothing was ever bought from this store, so nothing is restored.
			public void RestoreTransactions(Action<bool> callback)
			{
				if (callback != null)
					callback(false);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	// Only a `using` of this namespace is in the code (ReceiptValidater.cs); nothing in it is called.
	public static class SecurityPlaceholder { }
}

// AmplitudeAnalyticsAdapter.cs has `using Purchasing;` and uses nothing from it.
namespace Purchasing
{
	public static class PurchasingPlaceholder { }
}
