// Stand-in for the two billing services the game calls: the engine's purchasing API
// (UnityEngine.Purchasing) and the native store manager (IOSInAppPurchaseManager). There is no store
// here: both answer unpaid. The engine's store fails to start, the native store starts with no store,
// every purchase fails and a restore fails; the native store answers on the next frame. Only a test's
// own call sets paid = true; a purchase then reaches the game's granting code. Only the members the game
// calls.
using System;
using System.Collections.Generic;
using System.Linq;
using SA.Common.Models;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum InitializationFailureReason { PurchasingUnavailable }

	public enum PurchaseFailureReason { PurchasingUnavailable }

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedPriceString = "";
	}

	public class Product
	{
		public ProductDefinition definition = new ProductDefinition();
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;
		public string receipt = "";
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();

		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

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

		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>False: no store. Only a test's own call may set it.</summary>
		public static bool paid;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (!paid)
			{
				listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
				return;
			}
			var store = new Store { listener = listener, products = builder.products };
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product)
			{
				if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
			}

			public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

			public void RestoreTransactions(Action<bool> callback) => callback(paid);
		}
	}
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSProductTemplate
{
	public string Id;
	public string LocalizedPrice = "";
	public bool IsAvaliable;
}

public class IOSStoreKitResult
{
	public string ProductIdentifier;
	public InAppPurchaseState State;
}

public class IOSStoreKitRestoreResult : Result
{
	public IOSStoreKitRestoreResult(bool succeeded) : base(succeeded) { }
}

public class IOSStoreKitVerificationResponse
{
	public int status;
}

public class IOSInAppPurchaseManager
{
	/// <summary>False: no store. Only a test's own call may set it.</summary>
	public static bool paid;
	public static IOSInAppPurchaseManager Instance = new IOSInAppPurchaseManager();
	public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;
	public static event Action<Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;

	public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();

	public void AddProductId(string id) => Products.Add(new IOSProductTemplate { Id = id });

	public void LoadStore(bool forceReload)
	{
		foreach (var product in Products) product.IsAvaliable = paid;
		OnStoreKitInitComplete?.Invoke(new Result(paid));
	}

	//a store answers later: on the next frame
	public void BuyProduct(string id)
	{
		UnityEngine.EngineHost.Schedule(null, 0, () => OnTransactionComplete?.Invoke(new IOSStoreKitResult { ProductIdentifier = id, State = paid ? InAppPurchaseState.Purchased : InAppPurchaseState.Failed }));
	}

	public void RestorePurchases() => UnityEngine.EngineHost.Schedule(null, 0, () => OnRestoreComplete?.Invoke(new IOSStoreKitRestoreResult(paid)));
}
