/*
 * Code redemption view: the redeem button is enabled only while the field has text. A matching
 * code closes the view and unlocks the configured character, and a wrong code shows an alert whose
 * button opens facebookUrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class LikeUsOnFacebookView : BaseView
{
	public string facebookUrl;
	public string redemptionCode = "PARTYLIKE1999";
	public string characterToUnlockID;

	public InputField codeField;
	public Button redeemButton;

	public override void Show()
	{
		base.Show();
		redeemButton.interactable = false;
	}

	//only enable redeem button when text has a character
	public void OnCodeFieldStringChange (string code)
	{
		redeemButton.interactable = !string.IsNullOrEmpty(code);
	}

	public void OnRedeemButtonPress()
	{
		// Only the typed text is uppercased, so redemptionCode must be all uppercase to ever
		// match, whatever case the player types.
		string thisCode = codeField.text.ToUpper();
		if (thisCode.Equals(redemptionCode))
		{
			UIManager.CloseView(this,true);
			Unlockable u = CollectionManager.Instance.UnlockableWithId(characterToUnlockID);
			CollectionManager.Instance.UnlockUnlockable(u, UnlockMethod.FacebookLiked,true);
		}
		else
		{
			AlertView.ShowMessage("Oops! Wrong code! Get the code from our facebook page!", "Let's Party!", LikeButtonPress, true);
		}
	}

	public void LikeButtonPress()
	{
		Application.OpenURL(facebookUrl);
	}
}
