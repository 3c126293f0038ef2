/*
 * Gem store screen for the first three products in GemStoreManager. Show fills each pack's
 * quantity and price plus the current balance every time it opens, and OnGemsChange keeps the
 * balance live afterwards. Buy buttons purchase by array index through IAPManager, or show an
 * alert when purchases are unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemStoreView : BaseView
{
	public Text pack1Quantity;
	public Text pack2Quantity;
	public Text pack3Quantity;
	public Text pack1Price;
	public Text pack2Price;
	public Text pack3Price;
	public Text balanceText;

	#region Unity/Mono Functions
	void Start()
	{
		GemManager.OnGemsChange += HandleOnGemsChange;
	}

	void OnDestroy()
	{
		GemManager.OnGemsChange -= HandleOnGemsChange;
	}

	#endregion

	#region Initialization

	public override void Show ()
	{
		//get all the iap products
		GemStoreProduct[] products = GemStoreManager.Instance.products;

		//show texts
		pack1Quantity.text = products[0].quantity.ToString();
		pack2Quantity.text = products[1].quantity.ToString();
		pack3Quantity.text = products[2].quantity.ToString();

		// Indexes 0 to 2 require products to hold at least three entries, or Show throws before
		// base.Show runs.
		pack1Price.text = products[0].PriceString;
		pack2Price.text = products[1].PriceString;
		pack3Price.text = products[2].PriceString;

		//show balance
		balanceText.text = GemManager.Instance.Gems.ToString();

		base.Show();
	}

	#endregion

	#region Event Callbacks

	void HandleOnGemsChange (int amount)
	{
		balanceText.text = amount.ToString();
	}

	#endregion

	#region UI Events

	/// <summary>
	/// Each button reads its product again by the same index that Show used for its labels.
	/// </summary>
	public void OnBuyPack1ButtonPress()
	{
		PurchasePack(GemStoreManager.Instance.products[0]);
	}

	public void OnBuyPack2ButtonPress()
	{
		PurchasePack(GemStoreManager.Instance.products[1]);
	}

	public void OnBuyPack3ButtonPress()
	{
		PurchasePack(GemStoreManager.Instance.products[2]);
	}

	void PurchasePack (GemStoreProduct product)
	{
		if (IAPManager.Instance.CanMakePurchases())
		{
			IAPManager.Instance.Purchase(product.IAPid,true);
		}
		else
		{
			D.log("Can't make purchases");
			AlertView.ShowMessage("Purchases are not available at this time.", null, null, true);
		}
	}
	#endregion
}
