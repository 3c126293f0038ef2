/*
 * Drives the menus through Scene.Do commands such as press View Method, tap, drag, type, wait and
 * background, then asserts on what views show and what managers store. A press that finds no such
 * button returns text containing "no button", which the tests use to prove a view offers no Back.
 * Purchases only succeed after BillingStore.PayFor has named the product, while
 * BillingStore.available and AdNetwork.ready turn the store and ad offers on and off.
 * Scene.Start(folder) reopens the saved data, so tests check what survives a restart.
 */
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Found anew on each use rather than cached, so it reflects whichever collection view is in
	/// the scene at that moment.
	/// </summary>
	static CollectionView Collection { get { return Object.FindObjectOfType<CollectionView>(); } }

	static CollectionManager Characters { get { return CollectionManager.Instance; } }

	[Fact]
	public void TheCollectionBrowsesEveryCharacterAndPlaysTheSelectedOne()
	{
		Scene.Start();
		Run.ToGameOver();
		// The collection opens on the current character, Runner, with one of ten unlocked and the
		// play button shown.
		Scene.Do("press GameOverView OnCollectionButtonPress");
		Assert.Equal("Runner", Collection.nameText.text);
		Assert.Equal("1 / 10", Collection.unlockedQuantityText.text);
		Assert.True(Collection.actionButton.playButton.gameObject.activeSelf);
		Scene.Do("wait 0.1");
		Assert.All(Collection.GetComponentsInChildren<DisableOnLayer>(), model => Assert.False(model.disableObjects[0].activeSelf));
		Assert.True(Run.Runner.GetComponentInChildren<DisableOnLayer>().disableObjects[0].activeSelf);

		// Read as one entry per 300 units, the drags step Random, Runner, Ninja, four more to
		// Dragon, the liked and locked entries, and Gem Doubler two beyond; the later drag of 2400
		// then goes eight entries back from Gem Doubler to Ninja.
		Scene.Do("drag 300");
		Assert.Equal("Random", Collection.nameText.text);

		Scene.Do("drag -600");
		Assert.Equal("Ninja", Collection.nameText.text);
		// Ninja is a locked paid common character, so the buy button shows its price and the
		// background takes the common color.
		Assert.Equal("$0.99", Collection.actionButton.buyButtonText.text);
		Assert.True(Collection.actionButton.buyButton.gameObject.activeSelf);
		Assert.Equal(Collection.commonBackgroundColor, Collection.background.color);
		Assert.NotNull(Collection.UnlockableSelected.modelPrefab);
		// A locked character's model is greyed, so exactly one grey-scale object belongs to the
		// ninja model.
		Assert.Single(Scene.All<GreyScaleMaterials>(), g => g.name.StartsWith("Model_ninja"));

		Scene.Do("drag -1200");
		Assert.Equal("Dragon", Collection.nameText.text);
		Assert.Equal(Collection.rareBackgroundColor, Collection.background.color);
		Scene.Do("drag -300");
		Assert.True(Collection.actionButton.likeButton.gameObject.activeSelf);
		Scene.Do("drag -300");
		Assert.True(Collection.actionButton.lockButton.gameObject.activeSelf);
		Assert.Equal("Find me in the credits", Collection.actionButton.descriptionText.text);
		Scene.Do("drag -600");
		Assert.Equal("Gem Doubler", Collection.nameText.text);
		Assert.True(Collection.actionButton.infoButton.gameObject.activeSelf);
		Assert.Equal(Collection.premiumBackgroundColor, Collection.background.color);

		// Unlocking from outside the view updates the count at once, while the grey-scale object
		// is gone only after a short wait.
		Characters.UnlockUnlockable(Characters.UnlockableWithId("ninja"), UnlockMethod.ClawMachine, false);
		Assert.Equal("2 / 10", Collection.unlockedQuantityText.text);
		Scene.Do("wait 0.1");
		Assert.DoesNotContain(Scene.All<GreyScaleMaterials>(), g => g.name.StartsWith("Model_ninja"));

		// Playing the selected Ninja returns to the pre-game view with the ninja model under the
		// runner's animator.
		Scene.Do("drag 2400", "press CollectionView PlayButtonPress", "wait 0.1");
		Assert.True(Scene.IsOpen<PreGameView>());
		Assert.Equal("ninja", Characters.CurrentCharUnlockable.id);
		Assert.Equal("Model_ninja(Clone)", Run.Runner.GetComponentInChildren<Animator>().transform.GetChild(0).name);
		// No exception may have been recorded during the whole browse.
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheClawMachineWinsACharacterForItsPriceOnly()
	{
		Scene.Start();
		// With zero gems a tap on the claw machine does nothing: no unlock view opens and the
		// count stays at 0.
		Scene.Do("press PreGameView OnClawMachineButtonPress", "tap", "wait 3");
		Assert.False(Scene.IsOpen<CharacterUnlockView>());
		Assert.Equal(0, GemManager.Instance.Gems);

		// Giving the price plus 5 lets one play go through; it charges exactly the price, leaving
		// 5, and hides the back button while the claw runs.
		GemManager.Instance.AddGems(ClawMachineManager.Instance.playPrice + 5);
		Scene.Do("tap", "wait 0.2");
		ClawMachineView claw = Object.FindObjectOfType<ClawMachineView>();
		Assert.False(claw.backButton.gameObject.activeSelf);
		Assert.Equal(5, GemManager.Instance.Gems);
		Assert.True(Scene.RunUntil(() => Scene.IsOpen<CharacterUnlockView>()));

		CharacterUnlockView unlock = Object.FindObjectOfType<CharacterUnlockView>();
		// The unlock view after a win has no Back button.
		Assert.Contains("no button", Scene.Do("press CharacterUnlockView Back"));
		// The won character is found by the name shown, then looked up again by id to read its
		// stored state.
		Unlockable won = Characters.UnlockableWithId(Characters.GetAllUnlockables().First(u => u.name == unlock.nameText.text).id);
		Assert.Equal(UnlockRequirement.GambleOrPayToUnlock, won.unlockRequirement);
		Assert.True(won.Unlocked);
		// Runner is owned from the start, so winning it again shows recycle instead of share.
		bool isNew = won.id != "runner";
		Assert.Equal(isNew, unlock.shareButton.gameObject.activeSelf);
		Assert.Equal(!isNew, unlock.recycleButton.gameObject.activeSelf);
	}

	[Fact]
	public void RecyclingAnOwnedCharacterShootsTenGems()
	{
		Scene.Start();
		// Passed false, the view hides its play button until the recycle is done.
		CharacterUnlockView.ShowWithCharacter(Characters.UnlockableWithId("runner"), false);
		Scene.Do("wait 0.1");
		CharacterUnlockView unlock = Object.FindObjectOfType<CharacterUnlockView>();
		Assert.False(unlock.playButton.gameObject.activeSelf);

		// After a second the 10 recycled gems are added, shown as +10, and play appears.
		Scene.Do("press CharacterUnlockView OnRecycleButtonPress", "wait 1");

		Assert.Equal(10, GemManager.Instance.Gems);
		Assert.Equal("+10", unlock.recycleAmountText.text);
		Assert.True(unlock.playButton.gameObject.activeSelf);
	}

	[Fact]
	public void TheFreeSlotPlayRollsItsRewardThenWaits()
	{
		string folder = Scene.Start();
		GameOverView gameOver = Run.ToGameOver();
		int before = GemManager.Instance.Gems;
		// A fresh save has its free slot play, so the banner shows the enabled slot button.
		Assert.True(gameOver.banner.slotMachineEnabledButton.activeInHierarchy);

		Scene.Do("press GameOverView OnSlotMachineButtonPress");
		// The slot view has no Back button for a press to find.
		Assert.Contains("no button", Scene.Do("press SlotMachineView Back"));
		Scene.Do("press SlotMachineView OnPlayButtonPress");
		// Waits, with a limit of 15, for the spin to end and the slot view to close.
		Assert.True(Scene.RunUntil(() => !Scene.IsOpen<SlotMachineView>(), 15));

		int reward = GemManager.Instance.Gems - before;
		Assert.Contains(reward, SlotMachineManager.Instance.rewards);
		SlotMachine machine = Resources.FindObjectsOfTypeAll<SlotMachine>()[0];
		// Each spinner shows one decimal digit of the reward, right for ones, middle for tens,
		// left for hundreds, at 305 minus 36 degrees per step of digit plus one; a reward of 125
		// gives the right spinner 305 - 6 × 36 = 89 degrees, the middle 197 and the left 233.
		Assert.True(machine.spinnerR.localRotation == Quaternion.Euler(305 - (reward % 10 + 1) * 36, 0, 180));
		Assert.True(machine.spinnerM.localRotation == Quaternion.Euler(305 - (reward / 10 % 10 + 1) * 36, 0, 180));
		Assert.True(machine.spinnerL.localRotation == Quaternion.Euler(305 - (reward / 100 % 10 + 1) * 36, 0, 180));
		Assert.Equal(1, Stats.Get(Stats.SLOTMACHINE_PLAY_COUNT));
		// The free play is used up, so the banner shows either the disabled slot button or the
		// claw machine.
		Assert.False(SlotMachineManager.Instance.PlayAvailable());
		Assert.True(gameOver.banner.slotMachineDisabledButton.activeInHierarchy || gameOver.banner.clawMachineContainer.activeInHierarchy);

		Scene.Start(folder);
		Assert.Equal(before + reward, GemManager.Instance.Gems);
		// Just after a play, the time to the next one matches a 5 or 6, a colon and two digits.
		Assert.Matches(@"^[56]:\d\d$", SlotMachineManager.Instance.NextPlayTimeString);
	}

	[Fact]
	public void AGemPackIsAddedOnlyWhenTheStoreIsPaid()
	{
		Scene.Start();
		Run.ToGameOver();
		int before = GemManager.Instance.Gems;
		Scene.Do("press GameOverView OnGemStoreButtonPress", "press GemStoreView OnBuyPack2ButtonPress");
		// Buying before PayFor opens an alert with no close button.
		Assert.True(Scene.IsOpen<AlertView>());
		Assert.False(Object.FindObjectOfType<AlertView>().closeButton.gameObject.activeSelf);

		// After 1.5 seconds the unpaid purchase fails: gems are unchanged and the alert says so.
		Scene.Do("wait 1.5");
		Assert.Equal(before, GemManager.Instance.Gems);
		Assert.Equal("The purchase was not completed.", Object.FindObjectOfType<AlertView>().messageText.text);

		Scene.Do("press AlertView Dismiss");
		// PayFor marks the gems_3000 product as paid, so the next buy of pack 2 adds 3000 gems and
		// the balance label follows.
		BillingStore.PayFor("gems_3000");
		Scene.Do("press GemStoreView OnBuyPack2ButtonPress", "wait 1.5");
		Assert.Equal(before + 3000, GemManager.Instance.Gems);
		Assert.Equal((before + 3000).ToString(), Object.FindObjectOfType<GemStoreView>().balanceText.text);
		Assert.False(Scene.IsOpen<AlertView>());
	}

	[Fact]
	public void PaidCharacterPurchasesUnlockWithTheirBonusAndAreRestored()
	{
		string folder = Scene.Start();
		Unlockable multiplier = Characters.GemMultiplierUnlockable;
		UIManager.OpenView(typeof(BuyGemMultiplierView));
		// Paying for the multiplier's product before pressing purchase unlocks it and adds the
		// purchase bonus; starting from 0 gems, the balance equals the bonus.
		BillingStore.PayFor(multiplier.IAPid);
		Scene.Do("press BuyGemMultiplierView OnPurchaseButtonPress", "wait 1.5");
		Assert.True(multiplier.Unlocked);
		Assert.Equal(Characters.gemMultiplierPurchaseBonus, GemManager.Instance.Gems);
		Assert.False(Scene.IsOpen<BuyGemMultiplierView>());

		// A Scene.Start without the folder starts from an empty save, so the multiplier is locked
		// until restored.
		Scene.Start();
		Assert.False(Characters.GemMultiplierUnlockable.Unlocked);
		// Restoring brings back the unlock but not the bonus gems, which stay at 0.
		Scene.Do("press PreGameView OnSettingsButtonPress", "press SettingsView OnRestorePurchasesButtonPress");
		Assert.True(Characters.GemMultiplierUnlockable.Unlocked);
		Assert.Equal(0, GemManager.Instance.Gems);

		// With billing off, a character buy from the game over screen shows the not-available
		// alert; available is turned back on straight after the call.
		BillingStore.available = false;
		Scene.Do("press AlertView Dismiss", "press SettingsView OnBackButtonPress");
		GameOverView gameOver = Run.ToGameOver();
		gameOver.OnBuyCharacterButtonPress();
		BillingStore.available = true;
		Assert.Equal("Purchases\nare not available\nat this time.", Object.FindObjectOfType<AlertView>().messageText.text);
	}

	[Fact]
	public void ABannerCharacterPurchaseAddsItsBonusGems()
	{
		Scene.Start();
		// The slot reward is claimed and ads are marked not ready before up to 20 games are
		// replayed, until the buy-character offer shows.
		SlotMachineManager.Instance.GetReward();
		AdNetwork.ready = false;
		GameOverView gameOver = Run.ToGameOver();
		for(int game = 0; game < 20 && !gameOver.banner.buyCharacterContainer.activeInHierarchy; game++)
		{
			Scene.Do("press GameOverView OnPlayAgainButtonPress", "wait 0.1");
			Run.Start();
			Scene.RunUntil(() => Scene.IsOpen<GameOverView>());
		}
		AdNetwork.ready = true;
		// The offered character's id comes from the model clone's name with Model_ and (Clone)
		// removed, so Model_ninja(Clone) gives ninja.
		string id = gameOver.banner.buyCharacterSpot.transform.GetChild(0).name.Replace("Model_", "").Replace("(Clone)", "");
		int before = GemManager.Instance.Gems;
		BillingStore.PayFor(Characters.UnlockableWithId(id).IAPid);

		Scene.Do("press GameOverView OnBuyCharacterButtonPress", "wait 1.5");

		Assert.True(Characters.UnlockableWithId(id).Unlocked);
		Assert.Equal(before + Characters.characterPurchaseBonus, GemManager.Instance.Gems);
		Assert.True(Scene.IsOpen<CharacterUnlockView>());
	}

	[Fact]
	public void WatchingAnAdShootsItsRewardThenOtherOffersComeWhileTheNextLoads()
	{
		string folder = Scene.Start();
		Run.ToGameOver();
		// The free slot play is used and every gem removed before the next game over, which then
		// offers an ad.
		Scene.Do("press GameOverView OnSlotMachineButtonPress", "press SlotMachineView OnPlayButtonPress");
		Scene.RunUntil(() => !Scene.IsOpen<SlotMachineView>(), 15);
		GemManager.Instance.AddGems(-GemManager.Instance.Gems);
		Scene.Do("press GameOverView OnPlayAgainButtonPress", "wait 0.1");
		GameOverView gameOver = Run.ToGameOver();
		Assert.True(gameOver.banner.watchAdContainer.activeInHierarchy);
		int before = GemManager.Instance.Gems;

		// After the ad the rewards panel shows and play again stays hidden until the gem shot ends
		// and the bottom buttons return.
		Scene.Do("press GameOverView OnWatchAdButtonPress", "wait 1.2");
		Assert.True(gameOver.banner.adRewardsContainer.activeInHierarchy);
		Assert.Contains("no button", Scene.Do("press GameOverView OnPlayAgainButtonPress"));
		Assert.True(Scene.RunUntil(() => gameOver.bottomButtonsContainer.activeSelf));

		Assert.Equal(before + GemManager.Instance.adRewardAmount, GemManager.Instance.Gems);
		Assert.Equal("+" + GemManager.Instance.adRewardAmount, gameOver.banner.adRewardsGemAmountText.text);
		Assert.Equal(1, Stats.Get(Stats.ADS_WATCHED));
		// The ad reward is saved and survives a restart.
		Scene.Start(folder);
		Assert.Equal(before + GemManager.Instance.adRewardAmount, GemManager.Instance.Gems);

		GameOverBanner banner = Run.ToGameOver().banner;
		Scene.Do("press GameOverView OnWatchAdButtonPress");
		Assert.True(Scene.RunUntil(() => banner.adRewardsContainer.activeInHierarchy && Object.FindObjectOfType<GameOverView>().bottomButtonsContainer.activeSelf));
		// After that ad, up to five more games must show one of the purchase offers and never the
		// watch-ad offer.
		for(int game = 0; game < 5 && !(banner.buyCharacterContainer.activeInHierarchy || banner.buyGemMultContainer.activeInHierarchy || banner.buyGemsContainer.activeInHierarchy); game++)
		{
			Scene.Do("press GameOverView OnPlayAgainButtonPress", "wait 0.1");
			Run.ToGameOver();
			Assert.False(banner.watchAdContainer.activeInHierarchy);
		}
		Assert.True(banner.buyCharacterContainer.activeInHierarchy || banner.buyGemMultContainer.activeInHierarchy || banner.buyGemsContainer.activeInHierarchy);
	}

	[Fact]
	public void TheLikeUsCodeUnlocksItsCharacterAndAWrongCodeAlerts()
	{
		Scene.Start();
		UIManager.OpenView(typeof(LikeUsOnFacebookView));
		LikeUsOnFacebookView like = Object.FindObjectOfType<LikeUsOnFacebookView>();
		// Redeem stays off until something is typed into the code field.
		Assert.False(like.redeemButton.interactable);

		// A wrong code enables redeem, opens an alert whose button reads Let's Party! and unlocks
		// nothing.
		Scene.Do("type LikeUsOnFacebookView codeField nope", "press LikeUsOnFacebookView OnRedeemButtonPress");
		Assert.True(like.redeemButton.interactable);
		Assert.Equal("Let's Party!", Object.FindObjectOfType<AlertView>().buttonText.text);
		Assert.False(Characters.UnlockableWithId("partyanimal").Unlocked);

		// The matching code unlocks partyanimal, closes the like-us view and shows the unlock
		// view.
		Scene.Do("press AlertView OnButtoPress", "type LikeUsOnFacebookView codeField partyLike1999", "press LikeUsOnFacebookView OnRedeemButtonPress");
		Assert.True(Characters.UnlockableWithId("partyanimal").Unlocked);
		Assert.False(Scene.IsOpen<LikeUsOnFacebookView>());
		Assert.True(Scene.IsOpen<CharacterUnlockView>());
	}

	[Fact]
	public void SettingsShowAndChangeTheSavedSwitches()
	{
		string folder = Scene.Start();
		Scene.Do("press PreGameView OnSettingsButtonPress");
		SettingsView settings = Object.FindObjectOfType<SettingsView>();
		// A fresh save starts with sound on and the tutorial on.
		Assert.Equal("On", settings.muteSwitch.label.text);
		Assert.True(settings.tutorialSwitch.State);

		Scene.Do("press SettingsView OnMuteButtonPress", "press SettingsView OnRemindersButtonPress", "press SettingsView OnTutorialButtonPress");
		// Cleared after mute is switched on, so opening and leaving the credits can be checked to
		// play no sound.
		AudioSource.played.Clear();
		Scene.Do("press SettingsView OnCreditsButtonPress", "press CreditsView Back");
		Assert.Empty(AudioSource.played);
		Assert.False(NotificationManager.notificationsEnabled);

		Scene.Do("press SettingsView OnBackButtonPress");
		Assert.True(Scene.IsOpen<PreGameView>());
		// Going to the background saves the switches that the restart then reads back.
		Scene.Do("background");

		Scene.Start(folder);
		Scene.Do("press PreGameView OnSettingsButtonPress");
		settings = Object.FindObjectOfType<SettingsView>();
		Assert.Equal("Off", settings.muteSwitch.label.text);
		Assert.False(settings.remindersSwitch.State);
		Assert.False(settings.tutorialSwitch.State);

		// Turning the tutorial on again in settings reaches TutorialManager once the view is left.
		Scene.Do("press SettingsView OnTutorialButtonPress", "press SettingsView OnBackButtonPress", "wait 0.1");
		Assert.True(Scene.IsOpen<PreGameView>());
		Assert.True(TutorialManager.Instance.TutorialOn);
	}

	[Fact]
	public void EachCreditsButtonUnlocksItsCharacterOnce()
	{
		Scene.Start();
		UIManager.OpenView(typeof(CreditsView));

		// The first press on a credits button unlocks its character and shows it; a second press
		// after closing that view opens nothing.
		Scene.Do("press CreditsView OnRenbenoButtonPress");
		Assert.True(Characters.UnlockableWithId("renbeno").Unlocked);
		Assert.True(Scene.IsOpen<CharacterUnlockView>());

		UIManager.CloseCurrentView();
		Scene.Do("wait 0.1", "press CreditsView OnRenbenoButtonPress");
		Assert.False(Scene.IsOpen<CharacterUnlockView>());

		// With the button's id set to one no character has, the press unlocks nothing.
		Object.FindObjectOfType<CreditsView>().zackID = "nobody";
		Scene.Do("press CreditsView OnZackButtonPress");
		Assert.False(Characters.UnlockableWithId("zack").Unlocked);
	}

	[Fact]
	public void SharingHandsACaptureToTheShareSheetAndRankingNeedsSignIn()
	{
		Scene.Start();
		// Console output is captured because share and leaderboard actions are written there;
		// standard output is restored afterwards.
		var output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		CharacterUnlockView.ShowWithCharacter(Characters.UnlockableWithId("runner"), true);
		Scene.Do("press CharacterUnlockView OnShareButtonPress", "press CharacterUnlockView OnPlayButtonPress");
		GameOverView gameOver = Run.ToGameOver();
		Scene.Do("press GameOverView OnPlayAgainButtonPress", "wait 0.1");
		Run.Start();
		// Turning at the end runs further than the earlier game, so the banner shows the
		// high-score panel.
		Run.TurnAtEnd();
		Scene.RunUntil(() => Scene.IsOpen<GameOverView>());
		Assert.True(gameOver.banner.highScoreContainer.activeInHierarchy);
		Scene.Do("press GameOverView OnShareTopScoreButtonPress", "press GameOverView OnRankingsButtonPress");
		System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });

		Assert.Contains("Share: New character: Runner \"Check out what I unlocked", output.ToString());
		Assert.Contains("Share: Top score: " + ScoreManager.Instance.TopScore + " \"Just got this top score", output.ToString());
		Assert.True(gameOver.rankingButton.interactable);
		Assert.Contains("Leaderboard: shown", output.ToString());
	}

	[Fact]
	public void AnAlertShowsItsMessageAndRunsItsButtonsAction()
	{
		Scene.Start();
		int pressed = 0;
		// The button's action runs once when pressed, and the alert closes.
		AlertView.ShowMessage("With a button", "OK", () => pressed++);
		AlertView alert = Object.FindObjectOfType<AlertView>();
		Assert.True(alert.button.gameObject.activeSelf);

		Scene.Do("press AlertView OnButtoPress");
		Assert.Equal(1, pressed);
		Assert.False(Scene.IsOpen<AlertView>());

		// Half a second into the spinner the label reads Wai; a following ShowMessage replaces it
		// and hides the button.
		AlertView.ShowSpinner("Wait");
		Scene.Do("wait 0.5");
		Assert.Equal("Wai", alert.messageText.text);
		AlertView.ShowMessage("No button");
		Scene.Do("wait 0.5");
		Assert.Equal("No button", alert.messageText.text);
		Assert.False(alert.button.gameObject.activeSelf);
		// Dismiss closes the alert and leaves the pre-game view open.
		Scene.Do("press AlertView Dismiss");
		Assert.True(Scene.IsOpen<PreGameView>());
	}

	[Fact]
	public void WhatThePlayerHasIsTheSameAfterQuittingAndStartingAgain()
	{
		string folder = Scene.Start();
		GameOverView gameOver = Run.ToGameOver();
		Scene.Do("press GameOverView OnSlotMachineButtonPress", "press SlotMachineView OnPlayButtonPress");
		Scene.RunUntil(() => !Scene.IsOpen<SlotMachineView>(), 15);
		Characters.UnlockUnlockable(Characters.UnlockableWithId("robot"), UnlockMethod.ClawMachine, false);
		Characters.CurrentCharUnlockable = Characters.UnlockableWithId("robot");
		SoundManager.Instance.Muted = true;
		int gems = GemManager.Instance.Gems, top = ScoreManager.Instance.TopScore;
		// Quitting must save gems, top score, unlocks, the current character, mute, the tutorial
		// being off after one game, stats and the used slot play, all read back below.
		Engine.ApplicationQuit();

		Scene.Start(folder);

		Assert.Equal(gems, GemManager.Instance.Gems);
		Assert.Equal(top, ScoreManager.Instance.TopScore);
		Assert.True(Characters.UnlockableWithId("robot").Unlocked);
		Assert.Equal("robot", Characters.CurrentCharUnlockable.id);
		Assert.True(SoundManager.Instance.Muted);
		Assert.False(TutorialManager.Instance.TutorialOn);
		Assert.Equal(1, Stats.Get(Stats.GAMES_PLAYED));
		Assert.Equal(1, Stats.Get(Stats.SLOTMACHINE_PLAY_COUNT));
		Assert.False(SlotMachineManager.Instance.PlayAvailable());
	}
}
