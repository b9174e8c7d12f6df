using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity IAP listener: registers six consumable products and, on purchase, unlocks one world by
/// writing its "World{n}" and "CurrentLevel{n}" PlayerPrefs keys.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
	public static string PRODUCT_THUNDER_120 = "emthunder";
	public static string PRODUCT_EMOJI_120 = "em1.5";
	public static string PRODUCT_EARTH_120 = "earth";
	public static string PRODUCT_WIND_150 = "emwind";
	public static string PRODUCT_HEAVEN_150 = "emheaven";
	public static string PRODUCT_NUMBER_70 = "em1";
	
	/// <summary>
	/// Static, so the controller outlives this object when the scene reloads after a purchase.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public static IAPManager Instance { get; set; }
	void Awake()
	{
		Instance = this;
	}
	void Start()
	{
		Debug.Log ("****************************START *************************");
		// A later scene's instance skips initialization when the static controller is already set,
		// so purchasing is configured once per run.
		if (m_StoreController == null)
		{
			Debug.Log ("****************************       IN    m_StoreController   *************************");
			// Begin to configure your products
			InitializePurchasing();
		}
	}
	public void InitializePurchasing()
	{
			// Both references are set together in OnInitialized, so either being null means
			// initialization has not finished.
			if (IsInitialized ())
			{
					return;
			}
			Debug.Log ("**************************** START *************************");
			// Create a builder, first passing in a suite of Unity provided stores.
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			// These IDs must match the ordinal, case-sensitive comparisons in ProcessPurchase, or
			// a paid product falls through to the unrecognized branch.
			builder.AddProduct(PRODUCT_NUMBER_70, ProductType.Consumable);
			builder.AddProduct(PRODUCT_EMOJI_120, ProductType.Consumable);
			builder.AddProduct(PRODUCT_EARTH_120, ProductType.Consumable);
			
			builder.AddProduct(PRODUCT_THUNDER_120, ProductType.Consumable);

			builder.AddProduct(PRODUCT_WIND_150, ProductType.Consumable);

			builder.AddProduct(PRODUCT_HEAVEN_150, ProductType.Consumable);
			// Asynchronous. Until OnInitialized runs, BuyProductID only logs and buys nothing.
			UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
			return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	public void BUY_THUNDER_120()
	{
			BuyProductID(PRODUCT_THUNDER_120);
	}
	public void BUY_EMOJI_120()
	{
			BuyProductID(PRODUCT_EMOJI_120);
	}
	public void BUY_EARTH_120()
	{
			BuyProductID(PRODUCT_EARTH_120);
	}
	public void BUY_WIND_150()
	{
			BuyProductID(PRODUCT_WIND_150);
	}
	public void BUY_HEAVEN_150()
	{
			BuyProductID(PRODUCT_HEAVEN_150);
	}
	public void BUY_NUMBER_70()
	{
			BuyProductID(PRODUCT_NUMBER_70);
	}

	/// <summary>
	/// Failures here are only logged, and no callback reaches the caller.
	/// </summary>
	private void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect ProcessPurchase(...) or OnPurchaseFailed(...) to be called.
				// Notice how we use the general product identifier in spite of this ID being mapped to
				// custom store-specific identifiers above.
				m_StoreController.InitiatePurchase(product);

			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	/// <summary>
	/// The controller stays null, so the next scene's Start calls InitializePurchasing again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Mapping: em1 to World2, em1.5 to World3, earth to World4, emthunder to World5, emwind to
	/// World6, emheaven to World7. Setting CurrentLevel{n} to 1 leaves only that world's first
	/// level playable.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (String.Equals (args.purchasedProduct.definition.id, PRODUCT_NUMBER_70, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			PlayerPrefs.SetInt ("World2", 1); // ADD level 
			PlayerPrefs.SetInt ("CurrentLevel2", 1); // STARTING FROM LEVEL 1
		}
		else if (String.Equals (args.purchasedProduct.definition.id, PRODUCT_EMOJI_120, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			PlayerPrefs.SetInt ("World3", 1); // ADD level 
			PlayerPrefs.SetInt ("CurrentLevel3", 1); // STARTING FROM LEVEL 1
		}
	else if (String.Equals (args.purchasedProduct.definition.id, PRODUCT_EARTH_120, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			PlayerPrefs.SetInt ("World4", 1); // ADD level 
			PlayerPrefs.SetInt ("CurrentLevel4", 1); // STARTING FROM LEVEL 1
		}
		else if (String.Equals (args.purchasedProduct.definition.id, PRODUCT_THUNDER_120, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			PlayerPrefs.SetInt ("World5", 1); // ADD level 
			PlayerPrefs.SetInt ("CurrentLevel5", 1); // STARTING FROM LEVEL 1
		}
		else if (String.Equals (args.purchasedProduct.definition.id, PRODUCT_WIND_150, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			PlayerPrefs.SetInt ("World6", 1); // ADD level 
			PlayerPrefs.SetInt ("CurrentLevel6", 1); // STARTING FROM LEVEL 1
		}
		else if (String.Equals (args.purchasedProduct.definition.id, PRODUCT_HEAVEN_150, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			PlayerPrefs.SetInt ("World7", 1); // ADD level 
			PlayerPrefs.SetInt ("CurrentLevel7", 1); // STARTING FROM LEVEL 1
		}
		else
		{
			// An unrecognized product still gets the Home reload and is reported as Complete
			// below.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Runs for every product so that Level.Start on the Home scene re-reads PlayerPrefs and
		// redraws the lock state.
		SceneManager.LoadScene ("Home"); // Load the Scene
		// LoadScene finishes on a later frame, so this flag is already set when the new scene
		// starts.
		DDOL.isWorldOpen = true;

		// Complete tells Unity IAP the consumable was delivered. PlayerPrefs are written before
		// this point, and the purchase will not be sent to ProcessPurchase again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// Logs the store-specific ID, not the general product ID.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}


}
