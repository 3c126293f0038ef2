/*
 * The collection screen. Start subscribes to scroll selection and unlock events, fills the
 * CollectionScrollView with every unlockable and jumps to the current character. Each selection
 * updates the name, the action button and the background color, and the buy, play and info buttons
 * act on the selected unlockable. The unlocked count label is refreshed at start and on each
 * unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectionView : BaseView
{
	public Text nameText;
	public Text unlockedQuantityText;
	public CollectionViewActionButton actionButton;
	public Image background;

	public Color commonBackgroundColor;
	public Color rareBackgroundColor;
	public Color premiumBackgroundColor;

	private CollectionScrollView _scrollView;
	private CollectionViewObject _objectSelected;

	//accessors
	public Unlockable UnlockableSelected { get { return _objectSelected != null ? this._objectSelected.unlockable : null; } }

	private void Start()
	{
		// The subscription has to come before MoveToCharacter, because that call's SelectSlot
		// raises the selection event that fills in the UI for the first time.
		CollectionScrollView.OnCollectionViewObjectSelected += OnUnlockableSelected;
		Unlockable.OnUnlocked += HandleOnUnlock;

		// This searches this object and its descendants; if no scroll view is found, nothing gets
		// populated or selected.
		this._scrollView = GetComponentInChildren<CollectionScrollView>();
		if(_scrollView != null)
		{
			this._scrollView.PopulateWithCollection(MonoSingleton<CollectionManager>.Instance.GetAllUnlockables());
			// If the current character has no slot, SlotWithCharacter falls back to 0, which is
			// the random slot.
			this._scrollView.MoveToCharacter(MonoSingleton<CollectionManager>.Instance.CurrentCharUnlockable);
		}

		UpdateUnlockedQuantityLabel();
	}

	private void OnDestroy()
	{
		CollectionScrollView.OnCollectionViewObjectSelected -= OnUnlockableSelected;
		Unlockable.OnUnlocked -= HandleOnUnlock;
	}

	private void OnUnlockableSelected(CollectionViewObject cvObj)
	{
		this._objectSelected = cvObj;
		PopulateUIWithObject(_objectSelected);
	}

	private void PopulateUIWithObject(CollectionViewObject obj)
	{
		if(obj == null) return;
		if(nameText != null) nameText.text = obj.unlockable.name;
		actionButton.SetupWithUnlockable(obj.unlockable);

		// The gem multiplier is checked first, so its premium color wins over rare.
		if(MonoSingleton<CollectionManager>.Instance.IsGemMultiplier(obj.unlockable))
		{
			// This fades over 0.25 seconds, ignoring time scale and including alpha.
			this.background.CrossFadeColor(this.premiumBackgroundColor, 0.25f, true, true);
		}
		else if(MonoSingleton<CollectionManager>.Instance.IsRare(obj.unlockable))
		{
			this.background.CrossFadeColor(this.rareBackgroundColor, 0.25f, true, true);
		}
		else
		{
			this.background.CrossFadeColor(this.commonBackgroundColor, 0.25f, true, true);
		}
	}

	private void UpdateUnlockedQuantityLabel(Unlockable obj = null)
	{
		if(unlockedQuantityText != null)
		{
			// Both counts are read fresh from CollectionManager each time, e.g. 3 unlocked of 20
			// shows "3 / 20".
			int total = MonoSingleton<CollectionManager>.Instance.GetAllUnlockables().Count;
			int unlocked = MonoSingleton<CollectionManager>.Instance.UnlockedList.Count;
			unlockedQuantityText.text = string.Format("{0} / {1}",unlocked, total);
		}
	}

	//Buy/Play buttons
	public void BuyButtonPress()
	{
		if(MonoSingleton<IAPManager>.Instance.CanMakePurchases())
		{
			// This doesn't wait for the result; the action button is refreshed by HandleOnUnlock
			// when Unlockable.OnUnlocked fires.
			MonoSingleton<IAPManager>.Instance.Purchase(UnlockableSelected.IAPid); //Show purchase dialog
		}
		else
		{
			D.log("Can't make purchases");
			AlertView.ShowMessage("Character purchases are not available at this time.");
		}
	}

	public void PlayButtonPress()
	{
		// Hide comes from BaseView: it deactivates the view and unregisters it from input before
		// the game is prepared.
		Hide();

		MonoSingleton<CollectionManager>.Instance.CurrentCharUnlockable = UnlockableSelected;
		MonoSingleton<GameManager>.Instance.PrepareGame();
	}

	//User clicked a info button, we only have a info button for one type of unlockable: GemMultipliers
	public void InfoButtonPress()
	{
		// The selected unlockable is matched to the gem multiplier by id, so no other unlockable
		// opens the info panel.
		if(UnlockableSelected != null && UnlockableSelected.id == MonoSingleton<CollectionManager>.Instance.GemMultiplierUnlockable.id)
		{
			UIManager.OpenView(typeof(BuyGemMultiplierView)); //Open the buy gem multiplier view
		}
	}

	public void LikeButtonPress()
	{
		UIManager.OpenView(typeof(LikeUsOnFacebookView));
	}

	//Event callbacks
	private void HandleOnUnlock(Unlockable unlockable)
	{
		//Update the quantity
		UpdateUnlockedQuantityLabel(unlockable);

		//Refresh the action button
		if(unlockable != null && unlockable == UnlockableSelected)
		{
			// Rebuilding the button for the newly unlocked selection swaps its buy, info, lock or
			// like button for the play button when the unlockable is playable.
			this.actionButton.SetupWithUnlockable(UnlockableSelected);
		}
	}
}
