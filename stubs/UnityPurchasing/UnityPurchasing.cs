// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: a purchase answers unpaid unless a test's own call pays the next one.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		NonConsumable
	}

	public enum InitializationFailureReason
	{
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined
	}

	public enum PurchaseProcessingResult
	{
		Complete
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
	}

	public interface IGooglePlayConfiguration
	{
		void SetPublicKey(string key);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		// No store is reached, so its settings are taken and left unused.
		public T Configure<T>() where T : class
		{
			return this as T;
		}

		public void SetPublicKey(string key)
		{
		}

		public void AddProduct(string id, ProductType type)
		{
			products.Add(new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata() });
		}
	}

	public static class UnityPurchasing
	{
		// Off by default; only a test's own call pays the next purchase.
		public static bool testPaysNextPurchase;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new StoreController { listener = listener, products = new ProductCollection { all = builder.products.ToArray() } }, null);
		}

		private class StoreController : IStoreController
		{
			internal IStoreListener listener;

			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(string productId)
			{
				// The store answers on a later frame, as a real one does.
				GameObject store = new GameObject("~Store");
				store.AddComponent<Store>().StartCoroutine(Answer(store, products.all.First(p => p.definition.id == productId)));
			}

			private IEnumerator Answer(GameObject store, Product product)
			{
				yield return null;
				Object.Destroy(store);
				if (testPaysNextPurchase)
				{
					testPaysNextPurchase = false;
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				}
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		private class Store : MonoBehaviour
		{
		}
	}

	public class ProductCollection
	{
		public Product[] all;
	}

	// No store answers, so no product is offered for sale and its metadata stays empty.
	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class ProductMetadata
	{
		public string localizedTitle;
		public string localizedDescription;
		public string isoCurrencyCode;
		public decimal localizedPrice;
		public string localizedPriceString;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}
}
