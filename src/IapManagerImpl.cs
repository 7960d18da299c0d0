using UnityEngine;
using UnityEngine.Purchasing;
using System;

/// <summary>
/// The store side of IapManager: every product is a consumable, and the current scene hears of
/// initialization and of each purchase.
/// </summary>
class IapManagerImpl : IIapManagerImpl, IStoreListener
{
	IapManagerFromImpl from;
	IStoreController controller;
	IExtensionProvider extensions;

	public IapManagerImpl(IapManagerFromImpl from)
	{
		this.from = from;
	}

	public bool IsInitialized
	{
		get { return controller != null && extensions != null; }
	}

	public void Init()
	{
		if (IsInitialized)
			return;

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		from.EnumProductName((name) => builder.AddProduct(name, ProductType.Consumable));
		builder.Configure<IGooglePlayConfiguration>().SetPublicKey(from.GooglePlayPublicKey);

		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Google Play hands back what the player owns while initializing; only Apple's store restores
	/// on request.
	/// </summary>
	public bool CanRestorePurchases
	{
		get
		{
#if UNITY_IOS
			return true;
#else
			return false;
#endif
		}
	}

	public void RestorePurchases()
	{
#if UNITY_IOS
		extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
			Debug.LogFormat("RestorePurchases: {0}", result);
		});
#else
		Debug.Log("RestorePurchases: not supported on this store");
#endif
	}

	public IapProduct ProductFromId(string id)
	{
		Product product = controller.products.WithID(id);
		if (product == null)
			return IapProduct.None;

		return new IapProduct {
			availableToPurchase = product.availableToPurchase,
			localizedPriceString = product.metadata.localizedPriceString,
			productId = product.definition.id
		};
	}

	public void BuyProduct(string productId)
	{
		Product product = controller.products.WithID(productId);
		if (product == null || !product.availableToPurchase)
		{
			Debug.LogFormat("BuyProduct: '{0}' is not available", productId);
			NotifyScene((scene) => scene.OnPurchaseFailed(productId));
			return;
		}

		Debug.LogFormat("BuyProduct: '{0}'", productId);
		NotifyScene((scene) => scene.OnBeginPurchase(productId));
		controller.InitiatePurchase(product);
	}

	// The scene may be missing while a scene loads.
	static void NotifyScene(Action<SceneScript> f)
	{
		SceneScript scene = SceneScript.Current;
		if (scene != null)
		{
			f(scene);
		}
	}

	#region IStoreListener
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("IapManager: initialized");
		this.controller = controller;
		this.extensions = extensions;

		NotifyScene((scene) => scene.OnIapInitialized());
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogFormat("IapManager: initialize failed: {0}", error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		string productId = args.purchasedProduct.definition.id;
		if (from.ProcessPurchaseCharacter(productId) || from.ProcessPurchaseCoin(productId))
		{
			NotifyScene((scene) => scene.OnProcessPurchaseOk(productId));
		}
		else
		{
			Debug.LogFormat("ProcessPurchase: unknown product '{0}'", productId);
			NotifyScene((scene) => scene.OnPurchaseFailed(productId));
		}
		// Consumables are done with once handed out.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		string productId = product != null ? product.definition.id : string.Empty;
		Debug.LogFormat("OnPurchaseFailed: '{0}' {1}", productId, reason);
		NotifyScene((scene) => scene.OnPurchaseFailed(productId));
	}
	#endregion
}
