using UnityEngine;
using UnityEngine.UI;

public class CollectionViewActionButton : MonoBehaviour
{
	public Button buyButton;
	public Button playButton;
	public Button lockButton;
	public Button infoButton;
	public Button likeButton;
	public Text buyButtonText;
	public Text descriptionText;

	//Setups the button with a Unlockable so it can show the appropriate button
	public void SetupWithUnlockable(Unlockable unlockable)
	{
		if(unlockable == null) return;

		//Deactivate all buttons
		this.buyButton.gameObject.SetActive(false);
		// Everything is hidden first so a button from the previous unlockable cannot stay visible.
		this.playButton.gameObject.SetActive(false);
		this.lockButton.gameObject.SetActive(false);
		this.infoButton.gameObject.SetActive(false);
		this.likeButton.gameObject.SetActive(false);
		this.descriptionText.gameObject.SetActive(false);

		if(unlockable.Unlocked)
		{
			//Active unlockable
			if(unlockable.isPlayable)
			{
				this.playButton.gameObject.SetActive(true);
			}
		}
		else
		{
			//Unlock unlockable
			switch(unlockable.unlockRequirement)
			{
				case UnlockRequirement.GambleOrPayToUnlock: //Buy it
					this.buyButtonText.text = unlockable.PriceString;
					this.buyButton.gameObject.SetActive(true);
				break;

				case UnlockRequirement.PayToUnlock: //Show the purchase info
					this.infoButton.gameObject.SetActive(true);
				break;

				case UnlockRequirement.UnlockThroughPlay: //Show which requirements are needed
					this.lockButton.gameObject.SetActive(true);
					break;

				case UnlockRequirement.FacebookLike:
					this.likeButton.gameObject.SetActive(true);
				break;

				// Any new UnlockRequirement value must get a case here or this throws.
				default: throw new System.ArgumentOutOfRangeException();
			}
		}

		//Set the description
		string description = unlockable.Description;
		this.descriptionText.text = unlockable.Description;
		this.descriptionText.gameObject.SetActive(!string.IsNullOrEmpty(description));
	}
}
