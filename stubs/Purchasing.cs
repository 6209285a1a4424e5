// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Security), a billing
// service. The store answers unpaid: initialisation lists the products added, none with a receipt,
// and every purchase ends in OnPurchaseFailed. There is no store key here and none is made, so the
// receipt validator refuses every receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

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
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		/// <summary>
		/// Returns a new module on every call, whereas Unity IAP returns one shared instance.
		/// </summary>
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public readonly string id;
		public readonly string storeSpecificId;
		public readonly ProductType type;
		public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
	}

	public class Product
	{
		public readonly ProductDefinition definition;
		/// <summary>
		/// Always true here; in Unity IAP it depends on what the store reports.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get { return null; } }
		public bool hasReceipt { get { return receipt != null; } }
		public Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		readonly Product[] all;
		internal ProductCollection(IEnumerable<Product> products) { all = products.ToArray(); }
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public readonly Product purchasedProduct;
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener, builder.products.Select(d => new Product(d)));
			// Answers at once, before Initialize returns, whereas Unity IAP calls OnInitialized
			// later, after the store has answered.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }

			public Store(IStoreListener listener, IEnumerable<Product> products)
			{
				this.listener = listener;
				this.products = new ProductCollection(products);
			}

			/// <summary>Nothing is paid here: the purchase fails.</summary>
			public void InitiatePurchase(Product product)
			{
				Debug.Log("[store] " + product.definition.id + ": payment declined");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

			/// <summary>Nothing was bought, so there is nothing to restore.</summary>
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		DateTime purchaseDate { get; }
		string transactionID { get; }
	}

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	/// <summary>Holds no key data.</summary>
	public static class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	/// <summary>Holds no key data.</summary>
	public static class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public class CrossPlatformValidator
	{
		/// <summary>
		/// The keys and bundle id are ignored here, while Unity IAP's validator uses them to check
		/// receipts.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		/// <summary>No store key is held here, so no receipt can be proved: every one is refused.</summary>
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("receipt refused: no store key to validate it");
		}
	}
}
