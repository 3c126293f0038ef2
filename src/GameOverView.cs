/*
 * Game-over screen that refreshes gems, score and top score on Show and OnFocus, and keeps the
 * score and gem labels live through static events while it exists. PickUIToShow chooses one banner
 * mode by fixed priority and falls back to a random offer. The view also runs the ad reward flow
 * (stat, analytics event, gem-shooting coroutine, save) and tracks a chosen character purchase so
 * its gem bonus is granted when that purchase completes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class GameOverView : BaseView
{
	public float adPercentChance = 80;	
	public float slotMachinePercentChance = 80;

	public Text scoreText;
	public Text coinsText;
	public Text highestScoreText;
	public GameObject highestScoreContainer;
	public GameObject toGoContainer;
	public Text toGoAmount;

	public GameOverBanner banner;
	public GemShooter gemShooter;

	public GameObject bottomButtonsContainer;
	public GameObject gemStoreButton;
	public Button rankingButton;

	/// <summary>
	/// Set by ShowOtherUI and read by OnPurchaseComplete, which adds the bonus and clears both
	/// fields once the matching product is bought.
	/// </summary>
	private Unlockable _characterToPurchase;
	private int _characterPurchaseGemBonus;

	#region Unity/Mono Functions

	void Start()
	{
		ScoreManager.OnScoreChange += UpdateScore;
		GemManager.OnGemsChange += UpdateGems;

		AdManager.OnAdWatchSuccess += HandleOnAdWatchSuccess;
		AdManager.OnAdCancelledOrFailed += HandleOnAdCancelledOrFailed;
	}

	void OnDestroy()
	{
		ScoreManager.OnScoreChange -= UpdateScore;
		GemManager.OnGemsChange -= UpdateGems;

		AdManager.OnAdWatchSuccess -= HandleOnAdWatchSuccess;
		AdManager.OnAdCancelledOrFailed -= HandleOnAdCancelledOrFailed;
	}

	#endregion

	#region UI Updating

	void UpdateScore(int score)
	{
		scoreText.text = score.ToString();
	}

	void UpdateTopScore(int score)
	{
		highestScoreText.text = score.ToString();
	}

	/// <summary>
	/// The to-go container is only hidden here when enough gems are held; showing it is left to
	/// PickUIToShow.
	/// </summary>
	void UpdateGems(int coins)
	{
		coinsText.text = coins.ToString();

		int coinsToGo = ClawMachineManager.Instance.CoinsToGo();
		toGoAmount.text = coinsToGo.ToString();

		//hide to go if you have enough gems
		if (coinsToGo <= 0)
			ShowToGo(false,0);
	}

	public void ShowTopScore (bool show,int topScore = 0)
	{
		if (show)
			UpdateTopScore(topScore);

		highestScoreContainer.gameObject.SetActive(show);
	}

	public void ShowToGo (bool show, int amount = 0)
	{
		toGoContainer.SetActive(show);

		if (show)
			toGoAmount.text = amount.ToString();
	}
	
	#endregion

	#region Initialization

	public override void Show()
	{
		UpdateUI();
		base.Show ();
	}

	public override void OnFocus ()
	{
		UpdateUI ();
		base.OnFocus ();
	}

	/// <summary>
	/// The banner is hidden first so its slot-machine timer polling is cancelled along with the
	/// view.
	/// </summary>
	public override void Hide(bool animated = true)
	{
		banner.Hide();
		base.Hide (animated);
	}

	#endregion

	#region Private Helper Functions

	void UpdateUI()
	{
		UpdateGems(GemManager.Instance.Gems);
		UpdateScore(ScoreManager.Instance.GameScore);
		UpdateTopScore(ScoreManager.Instance.TopScore);

		rankingButton.interactable = RankingManager.Instance.Authenticated;
		
		//pick which ui to show in the banner
		PickUIToShow();
	}
	
	/// <summary>
	/// The first passing check wins. A top score in the very first game (GAMES_PLAYED of 1) fails
	/// the &gt; 1 test and falls through to the slot-machine check.
	/// </summary>
	void PickUIToShow()
	{
		if( ScoreManager.Instance.GotTopScore && Stats.Get(Stats.GAMES_PLAYED) > 1)
		{
			banner.ShowHighScore();
		}
		else if (SlotMachineManager.Instance.PlayAvailable())
		{
			banner.ShowSlotMachine();
		}
		else if (ClawMachineManager.Instance.CanAffordToPlay())
		{
			banner.ShowClawMachine();
		}
		else if (AdManager.IsReady)
		{
			banner.ShowSlotMachineTimerAndWatchAd();
		}
		else
		{
			ShowOtherUI();
		}

		// The to-go count is updated after whichever banner was chosen, and is hidden when it is
		// zero or less.
		int coinsToGo = ClawMachineManager.Instance.CoinsToGo();
		ShowToGo((coinsToGo > 0),coinsToGo);
	}

	void ShowOtherUI()
	{
		CollectionManager cm = CollectionManager.Instance;
		List<Unlockable> lockedCharacters = cm.GetListOfLocked(UnlockRequirement.GambleOrPayToUnlock);
		Unlockable gemMultiplier = cm.GemMultiplierUnlockable;

		// Range(0,100) < 30 passes for 30 of the 100 possible integers, and < 50 for 50. Because 3
		// is always added, the list is never empty. For example, locked characters with both 30%
		// rolls passing and the 50% roll failing gives {1, 2, 3}.
		List<int> opportunities = new List<int>();//oppurtunities are 1 = characterPurchase, 2 = gemMultiplierPurchase, 3 = gems, 4 = nothing 

		bool hasCharacter = false;
		if (lockedCharacters.Count > 0) hasCharacter = true;

		//calc character opportunity
		if (hasCharacter && UnityEngine.Random.Range(0,100) < 30) opportunities.Add(1);

		//calc gem multiplier opportunity
		if (!gemMultiplier.Unlocked && UnityEngine.Random.Range(0,100) < 30) opportunities.Add(2);

		//calc gems opportunity
		if (UnityEngine.Random.Range(0,100) < 50) opportunities.Add(4);

		//we always give gems
		opportunities.Add(3);

		//determine which of the opportunities to show

		int whatToShow = opportunities.PickRandom();
		// Case 1 is only in the list when lockedCharacters has entries, so the random pick there
		// has a character to choose. Case 4 shows no offer and hides the banner.
		switch (whatToShow)
		{
			case 1:
				_characterToPurchase = lockedCharacters.PickRandom();
				_characterPurchaseGemBonus = cm.characterPurchaseBonus;

				banner.ShowBuyCharacter(_characterToPurchase,_characterPurchaseGemBonus);
				break;
			case 2:
				// The gem multiplier is bought like a character; its bonus is passed here for
				// display and CollectionManager adds it on purchase, so _characterPurchaseGemBonus
				// is 0 and this view adds no gems of its own.
				_characterToPurchase = gemMultiplier;
				_characterPurchaseGemBonus = 0;

				banner.ShowBuyOnlyCharacter(_characterToPurchase,cm.gemMultiplierPurchaseBonus);
				break;
			case 3:
				banner.ShowBuyGems();
				break;
			case 4:
				banner.Hide();
				break;
			default:
				break;
		}
	}

	void HandleOnAdWatchSuccess()
	{
		// The running total that Stats.Add returns is sent as the analytics event's parameter.
		int adsWatchedStat = Stats.Add(Stats.ADS_WATCHED,1);

		//specific ad counter
		string eventName = "Ad_Watched";

		Dictionary<string, object> eventParams = new Dictionary<string,object>();

		eventParams.Add("Total_Ads_Wacthed",adsWatchedStat);

		Analytics.CustomEvent(eventName, eventParams);

		StartCoroutine(PlayAdRewardSequence());
	}

	/// <summary>
	/// Restores the buttons that OnWatchAdButtonPress hid, since no reward sequence will run.
	/// </summary>
	void HandleOnAdCancelledOrFailed()
	{
		bottomButtonsContainer.SetActive(true);
		gemStoreButton.SetActive(true);
	}

	IEnumerator PlayAdRewardSequence()
	{
		int gemCount = 0;
		banner.ShowAdRewards();

		bottomButtonsContainer.SetActive(false);

		// The pre-increment makes the first shot read "+1"; gemCount is captured by the lambda and
		// counts up across shots.
		Action UpdateGemsText = () => { banner.adRewardsGemAmountText.text = "+" + ++gemCount; };

		// The handler is attached only while this coroutine waits on ShootGems, so gems shot at
		// other times do not change the text.
		GemShooter.OnGemShot += UpdateGemsText;
		yield return StartCoroutine(gemShooter.ShootGems(GemManager.Instance.adRewardAmount));
		GemShooter.OnGemShot -= UpdateGemsText;

		bottomButtonsContainer.SetActive(true);
		gemStoreButton.SetActive(true);

		// The reward may have made the claw machine affordable, so the banner switches to it if
		// so.
		if (ClawMachineManager.Instance.CanAffordToPlay()) 
			banner.ShowClawMachine();

		//save all changes to gems and stats, so they arent saved on a potential clear data action
		Prefs.SaveAll();
	}

	#endregion

	#region Events

	/// <summary>
	/// Success restores these buttons at the end of PlayAdRewardSequence; cancel or failure
	/// restores them in HandleOnAdCancelledOrFailed.
	/// </summary>
	public void OnWatchAdButtonPress()
	{
		AdManager.Show();
		//hide gem store button and bottom buttons
		gemStoreButton.SetActive(false);
		bottomButtonsContainer.SetActive(false);
		banner.Hide();
	}

	public void OnPlayAgainButtonPress()
	{
		Hide ();
		GameManager.Instance.PrepareGame();
	}

	public void OnClawMachineButtonPress()
	{
		UIManager.OpenView(typeof(ClawMachineView),0f);
	}

	public void OnSlotMachineButtonPress()
	{
		UIManager.OpenView(typeof(SlotMachineView),0f);
	}

	public void OnRankingsButtonPress()
	{
		RankingManager.Instance.ShowRanking();
	}

	public void OnCollectionButtonPress()
	{
		UIManager.OpenView(typeof(CollectionView),0f);
	}

	public void OnShareTopScoreButtonPress()
	{
		string text = "Just got this top score on Cliffy Run! Show me what you got! www.cliffyrun.example";

		ShareManager.Instance.ShareImage( ScreenshotCamera.Instance.screenshot, text );
	}

	public void OnGemStoreButtonPress()
	{
		UIManager.OpenView(typeof(GemStoreView),0f);
	}

	//called from banner for a character purchase
	public void OnBuyCharacterButtonPress()
	{
		if (IAPManager.Instance.CanMakePurchases())
		{
			IAPManager.Instance.Purchase(_characterToPurchase.IAPid, false);

			// Removing before adding keeps repeated presses from subscribing the handler more than
			// once.
			IAPManager.OnPurchaseComplete -= OnPurchaseComplete;
			IAPManager.OnPurchaseComplete += OnPurchaseComplete;
		}
		else
		{
			AlertView.ShowMessage("Purchases\nare not available\nat this time.", null, null, true);
		}
	}

	void OnPurchaseComplete (string productID, bool restored)
	{
		// Restores and other product ids are ignored, and the handler stays subscribed until the
		// chosen product is bought.
		if (!restored && _characterToPurchase != null && _characterToPurchase.IAPid == productID)
		{
			IAPManager.OnPurchaseComplete -= OnPurchaseComplete;	

			if (_characterPurchaseGemBonus > 0)
				GemManager.Instance.AddGems(_characterPurchaseGemBonus);

			_characterToPurchase = null;
			_characterPurchaseGemBonus = 0;
		}
	}

	#endregion
}
