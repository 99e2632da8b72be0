/*
 * Acts as the Unity IAP store listener. Start initializes purchasing with one non-consumable
 * product mapped to Apple and Google store IDs, and OnInitialized stores the controller and
 * extensions that every later buy or restore requires. Buy methods look up a product by ID and
 * start an asynchronous purchase, whose outcome returns through ProcessPurchase or
 * OnPurchaseFailed. Only the all-characters product unlocks anything; any other ID ends in an
 * error message. Each error or success message first hides all open panels and then shows one.
 */
using System;
using UnityEngine;
using SimpleJSON;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{

	/// <summary>
	/// These three IDs are not added to the configuration builder, so WithID finds no product for
	/// them and buying them reaches the not-found branch of BuyProductID.
	/// </summary>
	public static string kProductIDConsumable = "consumable";
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription = "subscription";

	// App IDs
	public static string allCharactersID = "allcharacters";
	private static string allCharactersApple = "com.zalmerex.sharkescape";
	private static string allCharactersGoogle = "com.zalmerex.sharkescape";


	private IStoreController m_StoreController;
	private IExtensionProvider m_StoreExtensionProvider;

	public GameObject iapError;

	public GameObject iapErrorText;

	public GameObject iapSuccess;

	public GameObject iapPrompt;

	void Start()
	{
		// Store setup is asynchronous; until OnInitialized runs, buy and restore calls fail with a
		// not-initialized error.
		if (m_StoreController == null)
		{
			this.InitializePurchasing();
		}
	}

	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(allCharactersID, ProductType.NonConsumable, new IDs(){
				{ allCharactersApple, "AppleAppStore" },
				{ allCharactersGoogle, "GooglePlay" }
		});
		// Initialize returns at once; the result comes back through OnInitialized or
		// OnInitializeFailed on this object.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyConsumable()
	{
		this.BuyProductID(kProductIDConsumable);
	}


	public void BuyNonConsumable()
	{
		this.BuyProductID(kProductIDNonConsumable);
	}


	public void BuySubscription()
	{
		this.BuyProductID(kProductIDSubscription);
	}


	private void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				var error = "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase";
				this.ShowError(error);
				Debug.Log(error);
			}
		}
		else
		{
			var error = "BuyProductID FAIL. Not initialized.";
			this.ShowError(error);
			Debug.Log(error);
		}
	}

	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			var error = "RestorePurchases FAIL. Not initialized.";
			this.ShowError(error);
			Debug.Log(error);
			return;
		}

		// A restore is attempted only on iOS and macOS players, through the Apple extension, and
		// other platforms get an error. The callback only logs, because restored purchases arrive
		// through ProcessPurchase.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			var error = "RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform;
			this.ShowError(error);
			Debug.Log(error);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	public void OnInitializeFailed(InitializationFailureReason error)
	{
		var errorMessage = "OnInitializeFailed InitializationFailureReason:" + error;
		this.ShowError(errorMessage);
		Debug.Log(errorMessage);
	}


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// The ordinal comparison means the ID must match exactly, case included.
		if (String.Equals(args.purchasedProduct.definition.id, Purchaser.allCharactersID, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

			GameManager.Instance.UnlockAllCharacters();
			this.ShowSuccess();
		}
		else 
		{
			var error = string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id);
			this.ShowError(error);
			Debug.Log(error);
		}

		// Returning Complete, even for unrecognized products, tells Unity IAP that no further
		// confirmation is pending for this purchase.
		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		var failureMessage = string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason);
		// The panel shows only the reason name, while the log line also carries the store-specific
		// product ID.
		this.ShowError(failureReason.ToString());
		Debug.Log(failureMessage);
	}

	public void CancelPurchase() {
		if (iapPrompt != null && iapPrompt.activeSelf) {
			iapPrompt.SetActive(false);
		}
		if (iapError != null && iapError.activeSelf) {
			iapError.SetActive(false);
		}
		if (iapSuccess != null && iapSuccess.activeSelf) {
			iapSuccess.SetActive(false);
		}
	}

	public void AllCharacterPurchaseSuccess() {
		GameManager.Instance.UnlockAllCharacters();
		this.ShowSuccess();
	}

	public void BuyAllCharacters() {
		this.BuyProductID(Purchaser.allCharactersID);
	}

	/// <summary>
	/// Both message methods call CancelPurchase first, so at most one of the error and success
	/// panels is visible through them.
	/// </summary>
	public void ShowError(string error) {
		this.CancelPurchase();
		iapError.SetActive(true);
		iapErrorText.GetComponent<Text>().text = error;
	}

	public void ShowSuccess() {
		this.CancelPurchase();
		iapSuccess.SetActive(true);
	}
}
