/*
 * Fills a purchase panel from CollectionManager's gem multiplier unlockable and starts its in-app
 * purchase. A handler on IAPManager's static completion event closes the panel when the purchase
 * finishes, and the handler is removed on completion or on hide.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BuyGemMultiplierView : BaseView
{
	public Text nameLabel;
	public Text descriptionLabel;
	public Text priceLabel;

	public override void Show()
	{
		CollectionManager collectionManager = MonoSingleton<CollectionManager>.Instance;
		Unlockable unlockable = collectionManager.GemMultiplierUnlockable;

		this.nameLabel.text = unlockable.name;
		// Example: with an amount of 2 and a bonus of 100, this reads "Get Gems 2x faster!" and
		// "Bonus 100 gems!", with color tags around the numbers.
		this.descriptionLabel.text = string.Format("Get Gems <color=teal>{0}x</color> faster!\nBonus <color=magenta>{1}</color> gems!", collectionManager.gemMultiplierAmount, collectionManager.gemMultiplierPurchaseBonus);
		this.priceLabel.text = unlockable.PriceString;

		base.Show();
	}

	public override void Hide(bool animated = true)
	{
		// A purchase that failed or was cancelled leaves the handler on the static event.
		IAPManager.OnPurchaseComplete -= this.HandleOnPurchaseComplete;
		base.Hide(animated);
	}

	private void HandleOnPurchaseComplete(string productID, bool restored)
	{
		//Unsubscribe from this event
		IAPManager.OnPurchaseComplete -= this.HandleOnPurchaseComplete;
		UIManager.CloseView(this); //Close the UI
	}

	//Purchase button press
	public void OnPurchaseButtonPress()
	{
		CollectionManager collectionManager = MonoSingleton<CollectionManager>.Instance;

		if(MonoSingleton<IAPManager>.Instance.CanMakePurchases())
		{
			// Removing the handler before adding it keeps repeated presses from subscribing it
			// twice; removing a handler that isn't there does nothing.
			IAPManager.OnPurchaseComplete -= this.HandleOnPurchaseComplete;
			IAPManager.OnPurchaseComplete += this.HandleOnPurchaseComplete;
			MonoSingleton<IAPManager>.Instance.Purchase(collectionManager.GemMultiplierUnlockable.IAPid); //Show purchase dialog
		}
		else
		{
			// When purchases aren't possible, no handler is subscribed, so nothing is left on the
			// event.
			D.log("Can't make purchases");
			AlertView.ShowMessage("Character purchases are not available at this time.");
		}
	}
}
