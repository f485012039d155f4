/*
 * Runs the full-version in-app purchase through Unity IAP as a lazily created singleton that
 * persists across scenes. Reading Instance builds the object, a dimming overlay canvas and the
 * store configuration, then starts store initialization. UnlockFullversion shows the overlay and
 * asks the stored controller to buy. Store callbacks hide the overlay and report through onSuccess
 * or onFail, and a completed full-version purchase is written to the saved config.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class IAPNonoSystem : MonoBehaviour, IStoreListener
{
	public static string FULLVERSION_IAP_ID = "com.selrilor.nonoamazonia.fullversion";
	
	public UnityEvent onSuccess = new UnityEvent();
	public UnityEvent onFail = new UnityEvent();
	
	private static IAPNonoSystem instance;
	private Image overlay;
	private IStoreController controller;
	private bool isInitialized;
	
	public static IAPNonoSystem Instance
	{
		get
		{
			if (!instance)
			{
				var _obj = new GameObject("~IAP Nono System");
				DontDestroyOnLoad (_obj);
				instance = _obj.AddComponent<IAPNonoSystem>();
				instance.Init();
			}
			return instance;
		}
	}
	void Init ()
	{
		// A half-transparent black Image on its own overlay canvas, kept hidden until a purchase
		// starts so that it dims the screen while the store dialog is open.
		var canvas = gameObject.AddComponent<Canvas>();
		canvas.sortingOrder = -1;
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		gameObject.AddComponent<CanvasScaler>();
		gameObject.AddComponent<GraphicRaycaster>();
		var overImg = gameObject.AddComponent<Image>();
		overImg.color = new Color(0, 0, 0, 0.5f);
		overImg.enabled = false;
		overlay = overImg;
		
		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		builder.AddProduct(FULLVERSION_IAP_ID, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}
	
	//Functions
	
	public void UnlockFullversion ()
	{
		StartCoroutine(BeginPurchase());
	}
	
	IEnumerator BeginPurchase ()
	{
		if(!isInitialized) yield return null;
		overlay.enabled = true;
		controller.InitiatePurchase(FULLVERSION_IAP_ID);
	}
	
	//Callbacks
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized");
		isInitialized = true;
		this.controller = controller;
		// Only logs metadata for products the store reports as purchasable; nothing here changes
		// state.
		foreach (var product in controller.products.all)
		{
			if (product.availableToPurchase)
			{
				Debug.Log(string.Join(" - ", 
					new[]
				{
					product.metadata.localizedTitle,
					product.metadata.localizedDescription,
					product.metadata.isoCurrencyCode,
					product.metadata.localizedPrice.ToString(),
					product.metadata.localizedPriceString
				}));
			}
		}
	}
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed: " + error);
		overlay.enabled = false;
		onFail.Invoke();
	}
	
	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		Debug.Log("OnPurchaseFailed");
		overlay.enabled = false;
		onFail.Invoke();
	}
	
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Debug.Log("ProcessPurchase " + e);
		// Only the full-version product sets the flag and saves the config at once, but onSuccess
		// fires for any processed product.
		if(e.purchasedProduct.definition.id == FULLVERSION_IAP_ID)
		{
			SaveLoadSystem.Instance.config.fullversion = true;
			SaveLoadSystem.Instance.SaveConfig();
		}
		overlay.enabled = false;
		onSuccess.Invoke();
		// Complete tells Unity IAP the purchase is delivered, so it is not replayed on later
		// starts.
		return PurchaseProcessingResult.Complete;
	}
}
