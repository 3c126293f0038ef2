/// <summary>
/// Describes gem packs and credits a pack's gems when IAPManager reports its product bought.
/// </summary>
[System.Serializable]
public class GemStoreProduct
{
	public int quantity;
	public string IAPid;
	public string price;

	public string PriceString { get { return price; } }
}

/// <summary>
/// The gem packs; a purchase of a pack adds its gems.
/// </summary>
public class GemStoreManager : MonoSingleton<GemStoreManager>
{
	/// <summary>
	/// Starts empty so Array.Find always has an array to search.
	/// </summary>
	public GemStoreProduct[] products = new GemStoreProduct[0];

	void Start()
	{
		IAPManager.OnPurchaseComplete += HandleOnPurchaseComplete;
	}

	void OnDestroy()
	{
		IAPManager.OnPurchaseComplete -= HandleOnPurchaseComplete;
	}

	void HandleOnPurchaseComplete(string productID, bool restored)
	{
		GemStoreProduct product = System.Array.Find(products, p => p.IAPid == productID);

		// Restored purchases add nothing, so a pack's gems are paid once.
		if(product != null && !restored)
		{
			MonoSingleton<GemManager>.Instance.AddGems(product.quantity);
			Prefs.SaveAll();
		}
	}
}
