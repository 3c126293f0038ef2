/*
 * Drives the game-over banner, which shows one child container at a time. Each Show method first
 * deactivates every direct child, fills in the chosen container, moves it to an anchor's local
 * position and activates it, switching the banner on if needed. Timer mode polls
 * SlotMachineManager once per second until a play is free, then swaps in the enabled button, and
 * Hide stops that polling. High-score mode waits for an asynchronous screenshot before it shows
 * anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverBanner : MonoBehaviour
{
	[Header("Positioning")]
	public RectTransform centerPosition;
	public RectTransform leftPosition;
	public RectTransform rightPosition;

	[Header("High Score")]
	public GameObject highScoreContainer;
	public RawImage highScoreScreenshot;
	public AudioClip highScoreSound;

	[Header("Slot Machine")]
	public GameObject slotMachineContainer;
	public GameObject slotMachineEnabledButton;
	public GameObject slotMachineDisabledButton;
	public Text slotMachinePlayTimerText;

	[Header("Claw Machine")]
	public GameObject clawMachineContainer;

	[Header("Ad")]
	public GameObject watchAdContainer;

	[Header("Buy Gems")]
	public GameObject buyGemsContainer;
	public Text       buyGemsToGoText;

	[Header("Buy Character")]
	public GameObject buyCharacterContainer;
	public GameObject buyCharacterSpot;
	public Text       buyCharacterPrice;
	public Text       buyCharacterBonus;

	[Header("Buy Gem Multiplier")]
	public GameObject buyGemMultContainer;
	public GameObject buyGemMultSpot;
	public Text       buyGemMultPrice;
	public Text       buyGemMultBonus;
	public Text       buyGemMultDescription;

	[Header("Ad Rewards")]
	public GameObject adRewardsContainer;
	public Text       adRewardsGemAmountText;

	#region Public Functions

	public void ShowHighScore()
	{
		HideAll();

		// The container is activated only inside this callback, so the banner stays hidden until
		// the screenshot is ready.
		System.Action<Texture2D> OnScreenshotReady = (Texture2D ss) =>
		{
			highScoreScreenshot.texture = ss;
			ShowContainerAtPosition(highScoreContainer, centerPosition);
			SoundManager.Instance.Play(highScoreSound);
		};

		ScreenshotCamera.Instance.TakeTopScoreScreenshot(GameManager.Instance.currentCharUnlockable.modelPrefab,ScoreManager.Instance.TopScore, OnScreenshotReady);
		
	}

	public void ShowSlotMachine()
	{
		// HideAll touches only the banner's direct children, so the slot machine's own children
		// (disabled button, timer text) need their own reset here.
		HideAll();

		//hide all
		foreach (Transform child in slotMachineContainer.transform)
			child.gameObject.SetActive(false);

		//show enabled button
		slotMachineEnabledButton.SetActive(true);

		ShowContainerAtPosition(slotMachineContainer,centerPosition);
	}

	public void ShowClawMachine()
	{
		HideAll();
		ShowContainerAtPosition(clawMachineContainer,centerPosition);
	}

	public void ShowSlotMachineTimerAndWatchAd()
	{
		HideAll();

		//hide all slot machine components
		foreach (Transform child in slotMachineContainer.transform)
			child.gameObject.SetActive(false);
		
		slotMachineDisabledButton.SetActive(true);
		slotMachinePlayTimerText.gameObject.SetActive(true);

		// Cancelling first keeps repeated calls from stacking several timers; the 0-second first
		// tick fills the timer text right away.
		CancelInvoke("UpdateSlotMachinePlayTimer");
		InvokeRepeating("UpdateSlotMachinePlayTimer",0f,1f);

		// Timer and ad offer appear side by side, using the left and right anchors instead of the
		// centre.
		ShowContainerAtPosition(slotMachineContainer,leftPosition);
		ShowContainerAtPosition(watchAdContainer,rightPosition);
	}

	public void ShowBuyCharacter(Unlockable character,int bonus)
	{
		HideAll();
		//remove children if any
		foreach (Transform child in buyCharacterSpot.transform)
		{
			if (child != buyCharacterSpot.transform) Destroy(child.gameObject);
		}

		GameObject model = buyCharacterSpot.AddChild(character.modelPrefab);
		
		model.transform.localScale = UITools.ScaleRelativeToParentCanvas(model.transform) * 1.33333f;
		model.transform.Rotate(0,30,0);

		buyCharacterPrice.text = character.PriceString;
		buyCharacterBonus.text = bonus.ToString();

		ShowContainerAtPosition(buyCharacterContainer,centerPosition);
	}

	/// <summary>
	/// Reuses the gem-multiplier container; with gemMultiplierAmount 2 the description reads "Get
	/// Gems 2x Faster!".
	/// </summary>
	public void ShowBuyOnlyCharacter(Unlockable character,int bonus)
	{
		HideAll();
		//remove children if any
		foreach (Transform child in buyGemMultSpot.transform)
		{
			if (child != buyGemMultSpot.transform) Destroy(child.gameObject);
		}

		GameObject model = buyGemMultSpot.AddChild(character.modelPrefab);

		model.transform.localScale = UITools.ScaleRelativeToParentCanvas(model.transform) * 1.33333f;
		model.transform.Rotate(0,30,0);

		buyGemMultPrice.text = character.PriceString;
		buyGemMultBonus.text = bonus.ToString();
		buyGemMultDescription.text = "Get Gems " + CollectionManager.Instance.gemMultiplierAmount.ToString() + "x Faster!";

		ShowContainerAtPosition(buyGemMultContainer,centerPosition);
	}

	public void ShowBuyGems()
	{
		HideAll();
		buyGemsToGoText.text = ClawMachineManager.Instance.CoinsToGo().ToString() + " to go!";
		ShowContainerAtPosition(buyGemsContainer,centerPosition);
	}

	public void ShowAdRewards()
	{
		HideAll();
		// Starts empty; GameOverView's reward sequence writes the running "+n" count here as each
		// gem is shot.
		adRewardsGemAmountText.text = string.Empty;
		ShowContainerAtPosition(adRewardsContainer,centerPosition);
	}

	/// <summary>
	/// Stops the polling started by ShowSlotMachineTimerAndWatchAd before the banner closes.
	/// </summary>
	public void Hide()
	{	
		CancelInvoke("UpdateSlotMachinePlayTimer");
		this.gameObject.SetActive(false);
	}
	#endregion

	#region Private Helper functions
	/// <summary>
	/// Only localPosition is copied, so the anchor's coordinates are applied in the container's
	/// parent space.
	/// </summary>
	void ShowContainerAtPosition(GameObject container,RectTransform rectTransform)
	{
		if (!gameObject.activeSelf) 
			gameObject.SetActive(true);

		container.transform.localPosition = rectTransform.localPosition;
		container.SetActive(true);
	}
	/// <summary>
	/// Grandchildren keep their own active state; callers reset those themselves where needed.
	/// </summary>
	void HideAll()
	{
		foreach (Transform child in this.transform)
		{
			child.gameObject.SetActive(false);
		}	
	}
	/// <summary>
	/// Once a play is available the timer cancels itself and swaps the disabled button and
	/// countdown for the enabled button; otherwise it only refreshes the countdown text.
	/// </summary>
	void UpdateSlotMachinePlayTimer()
	{
		bool avail = SlotMachineManager.Instance.PlayAvailable();

		if (avail)
		{
			CancelInvoke("UpdateSlotMachinePlayTimer");

			slotMachineEnabledButton.SetActive(true);
			slotMachineDisabledButton.SetActive(false);
			slotMachinePlayTimerText.gameObject.SetActive(false);
		}
		else
		{
			slotMachinePlayTimerText.text = SlotMachineManager.Instance.NextPlayTimeString;
		}
	}
	#endregion
}
