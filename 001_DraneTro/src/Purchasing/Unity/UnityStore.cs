/*
 * Wraps Unity IAP behind the IStore interface. Initialize builds a receipt validator and loads the
 * default product catalog, then registers this object as the purchasing listener; the store is
 * usable only after OnInitialized stores the controller. Callers name products by alias, and the
 * settings object maps aliases to store ids. BuyProduct parks a Completer per alias, which the
 * later ProcessPurchase or OnPurchaseFailed callback resolves and removes. Purchases that arrive
 * with no pending Completer are reported through ProductRestored, and every purchase is checked
 * against its receipt before any success event fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Async;
using DraneTro.Logging;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace DraneTro.Purchasing.Unity
{
	public class UnityStore : IStore, IStoreListener
	{
		private static readonly ILog m_log = LogManager.GetLogger(typeof(UnityStore));

		private UnityStoreProductsSettings m_settings = null;
		private IStoreController m_storeController = null;
		private IExtensionProvider m_storeExtensionProvider = null;
		private CrossPlatformValidator m_validator = null;

		/// <summary>
		/// Pending purchases keyed by alias, at most one per alias; BuyProduct adds each entry and
		/// HandlePurchase or OnPurchaseFailed removes it once resolved.
		/// </summary>
		private readonly Dictionary<string, Completer> m_completers = new Dictionary<string, Completer>();
		/// <summary>
		/// Stays true until either initialization callback arrives, and GetProductPrice shows a
		/// placeholder meanwhile.
		/// </summary>
		private IMutableAtom<bool> _loading = Atom.Value(true);

		//===============================================
		// CONSTRUCTORS

		public UnityStore()
		{

		}

		//===============================================
		// PUBLIC

		public bool isInitialized => m_storeController != null &&
		                             m_storeExtensionProvider != null;

		public event Action<ProductInfo, ProductRestoreSource> ProductRestored;
		public event Action<ProductInfo> ProductPurchased;

		public Future Initialize(UnityStoreProductsSettings settings)
		{
			return Future.Run(() =>
			{
				// m_storeController is set only in OnInitialized, so this rejects a call made
				// after a successful initialization.
				if(m_storeController != null) throw new InvalidOperationException("Already initialized.");

				m_settings = settings;

				m_validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

				// Create a builder, first passing in a suite of Unity provided stores.
				var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

				ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
				IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, catalog);

				m_log.Debug("Initializing...");

				// The outcome arrives later through OnInitialized or OnInitializeFailed.
				UnityPurchasing.Initialize(this, builder);
			});
		}

		public int purchasesCount
		{
			get
			{
				if(!isInitialized) return 0;

				// Counts products of every type that hold a receipt, consumables included; two
				// owned non-consumables plus one consumable with a receipt give 3.
				return m_storeController.products.all.Count(p => p.hasReceipt);
			}
		}

		public bool HasProduct(string productAlias)
		{
			Product product = GetProduct(productAlias);
			if(product == null) return false;

			// Only a non-consumable with a receipt counts as owned, and the receipt is not
			// validated here.
			return product.definition.type == ProductType.NonConsumable &&
			       product.hasReceipt;
		}

		public string GetProductPrice(string productAlias)
		{
			if(_loading.value)
			{
				return "...";
			}

			var product = GetProduct(productAlias);
			// After a failed initialization _loading is false but GetProduct returns null, so
			// callers get null instead of the placeholder.
			if(product == null) return null;

			return product.metadata.localizedPriceString;
		}

		private Product GetProduct(string productAlias)
		{
			if(!isInitialized) return null;

			string productId = m_settings.GetIdByAlias(productAlias);
			Product product = m_storeController.products.WithID(productId);
			if(product == null) return null;

			return product;
		}

		public Future<int> RestorePurchases()
		{
			return Future.Run(
				() =>
				{
					if(!isInitialized) throw new StoreException(StoreError.StoreNotInitialized);

					ProductCollection products = m_storeController.products;

					int restoredCount = 0;
					// Walks only the products the controller already knows and asks the platform
					// for nothing new.
					foreach(Product product in products.all)
					{
						if(product.definition.type == ProductType.NonConsumable &&
						   product.hasReceipt)
						{
							// валидация покупки
							StoreException exception = ValidateReceipt(product);
							if(exception == null)
							{
								string productAlias = m_settings.GetAliasById(product.definition.id);
								// With three receipted non-consumables of which one fails
								// validation, this returns 2 and raises ProductRestored twice with
								// Manual.
								restoredCount++;

								ProductRestored?.Invoke(GetProductInfo(productAlias, product),
									ProductRestoreSource.Manual);
							}
						}
					}

					return restoredCount;
				});
		}

		public Future BuyProduct(string productAlias) => Future.Run(() =>
		{
			if(!isInitialized) throw new StoreException(StoreError.StoreNotInitialized);

			string productId = m_settings.GetIdByAlias(productAlias);
			Product product = m_storeController.products.WithID(productId);
			if(product == null) throw new StoreException(StoreError.ProductNotFound);
			if(!product.availableToPurchase) throw new StoreException(StoreError.ProductNotAvailable);

			// A second purchase of the same alias is refused while the first still waits for its
			// callback.
			if(m_completers.ContainsKey(productAlias)) throw new StoreException(StoreError.AnotherPurchaseProcessed);

			m_log.DebugFormat("Purchasing product: {0}", product.definition.id);

			var completer = new Completer();
			m_completers.Add(productAlias, completer);

			// The returned future resolves only when a listener callback finds this completer by
			// alias.
			m_storeController.InitiatePurchase(product);

			return completer.future;
		});

		//===============================================
		// IStoreListener

		void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
		{
			_loading.value = false;
			// An unavailable purchasing service is logged as a warning and every other reason as
			// an error; neither case sets the controller.
			if(error == InitializationFailureReason.PurchasingUnavailable)
			{
				m_log.Warn(error);
			}
			else
			{
				m_log.Error(error);
			}
		}

		PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs e)
		{
			// Пришел ответ на успешный заказ от Google Play. Здесь необходимо проверить валидность
			// транзакции и всех ее параметров.
			Product product = e.purchasedProduct;
			HandlePurchase(product);

			// Complete is returned whether or not validation passed, so Unity IAP treats the
			// transaction as finished either way.
			return PurchaseProcessingResult.Complete;
		}

		private void HandlePurchase(Product product)
		{
			string productAlias = m_settings.GetAliasById(product.definition.id);

			// валидация покупки
			StoreException exception = ValidateReceipt(product);
			m_log.DebugFormat("Purchase {1}: {0}", productAlias, exception == null ? "completed" : "failed");

			// A matching completer means BuyProduct started this purchase; otherwise it is treated
			// as an automatic restore.
			if(m_completers.TryGetValue(productAlias, out Completer completer))
			{
				if(exception == null)
				{
					// The event is raised before the completer finishes.
					ProductPurchased?.Invoke(GetProductInfo(productAlias, product));
					completer.Complete();
				}
				else
				{
					completer.CompleteException(exception);
				}

				m_completers.Remove(productAlias);
			}
			else
			{
				// пришла покупка из Google Play
				if(exception == null)
				{
					ProductRestored?.Invoke(GetProductInfo(productAlias, product), ProductRestoreSource.Auto);
				}
				else
				{
					m_log.WarnFormat("Product restore failed: {0}", exception.Message);
				}
			}
		}

		private StoreException ValidateReceipt(Product purchasedProduct)
		{
			try
			{
				IPurchaseReceipt[] result = m_validator.Validate(purchasedProduct.receipt);
				// The validated receipt must contain an entry whose id matches this product, or
				// the purchase counts as invalid.
				IPurchaseReceipt productReceipt = result.FirstOrDefault(o => o.productID == purchasedProduct.definition.id);
				if(productReceipt == null)
				{
					return new StoreException(StoreError.InvalidReceipt, "Invalid product");
				}
			}
			catch(InvalidBundleIdException)
			{
				// These specific validator exceptions are caught ahead of IAPSecurityException so
				// each gets its own message; any other exception type is not caught here.
				return new StoreException(StoreError.InvalidReceipt, "Invalid bundle");
			}
			catch(MissingStoreSecretException)
			{
				return new StoreException(StoreError.InvalidReceipt, "Missing store");
			}
			catch(IAPSecurityException)
			{
				return new StoreException(StoreError.InvalidReceipt, "IAP Security");
			}

			return null;
		}

		void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason p)
		{
			string productId = product.definition.id;
			string productAlias = m_settings.GetAliasById(productId);

			// The reason is compared by its name as a string, and a duplicate is validated and
			// handled like a fresh purchase.
			if(p.ToString() == "DuplicateTransaction")
			{
				m_log.DebugFormat("Purchase duplicated: {0}", productAlias);

				// валидируем duplicated-покупку
				HandlePurchase(product);
				return;
			}

			m_log.WarnFormat("Purchase failed: {0}", productAlias);

			// A user cancel surfaces as OperationCanceledException, while any other reason becomes
			// a StoreException carrying the reason's name.
			Exception exception = p == PurchaseFailureReason.UserCancelled ?
				new OperationCanceledException() :
				new StoreException(StoreError.PurchaseFailed, p.ToString());

			if(m_completers.TryGetValue(productAlias, out Completer completer))
			{
				completer.CompleteException(exception);
				m_completers.Remove(productAlias);
			}
			else
			{
				// A failure with no pending completer has no caller to notify, so it is only
				// logged.
				m_log.Error(exception.Message);
			}
		}

		void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			// Вызывается после успешной инициализации.  Устанавливает инстанс 
			// контроллера расширения и стора.
			m_storeController = controller;
			m_storeExtensionProvider = extensions;

			// Cleared only after both fields are set, so a caller that sees loading finished also
			// sees isInitialized true.
			_loading.value = false;

			m_log.Debug("Initialized");
		}

		private static ProductInfo GetProductInfo(string alias, Product product)
		{
			// Carries the alias and store id with the numeric localized price and its ISO currency
			// code, not the formatted price string.
			return new ProductInfo(alias, product.definition.id,
				product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
		}
	}
}
