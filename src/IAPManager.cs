/*
 * Buys products through the BillingStore on the same object and reports each paid or restored
 * product id through OnPurchaseComplete, with restored true for restores. A spinner covers a
 * purchase until its result arrives; a failed purchase shows a message and raises nothing.
 */
using Platform;

/// <summary>
/// Purchases through the store's billing; a spinner shows while the store answers.
/// </summary>
[UnityEngine.RequireComponent(typeof(BillingStore))]
public class IAPManager : MonoSingleton<IAPManager>
{
	public static event System.Action<string, bool> OnPurchaseComplete;

	public bool CanMakePurchases()
	{
		return BillingStore.available;
	}

	public void Purchase(string productID, bool consumable = false)
	{
		AlertView.ShowSpinner("Purchasing...");
		GetComponent<BillingStore>().Purchase(productID, consumable, HandlePurchaseResult);
	}

	void HandlePurchaseResult(string productID, bool paid)
	{
		AlertView.Dismiss();

		if(paid)
		{
			if(OnPurchaseComplete != null) OnPurchaseComplete(productID, false);
		}
		else
		{
			AlertView.ShowMessage("The purchase was not completed.");
		}
	}

	public void RestorePurchases()
	{
		// Each restored id is announced at once, before the closing message.
		foreach(string productID in GetComponent<BillingStore>().Restore())
		{
			if(OnPurchaseComplete != null) OnPurchaseComplete(productID, true);
		}
		AlertView.ShowMessage("Purchases restored.");
	}
}
