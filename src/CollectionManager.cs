/*
 * Holds the character list, the random entry and the gem multiplier, keeps the chosen character's
 * id in Prefs, and unlocks items. GetAllUnlockables underlies every lookup and leaves the random
 * entry out, which is why UnlockableWithId checks that first. Purchases arrive through
 * IAPManager's event; a product id matching an item's IAPid unlocks it if still locked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The characters and the gem multiplier. A purchase of an unlockable's IAPid unlocks it.
/// </summary>
public class CollectionManager : MonoSingleton<CollectionManager>
{
	const string CURRENT_KEY = "CurrentCharacter";

	public Unlockable randomUnlockable;
	public Unlockable gemMultiplierUnlockable;
	public List<Unlockable> characters = new List<Unlockable>();

	public int gemMultiplierAmount = 2;
	public int gemMultiplierPurchaseBonus = 500;
	public int characterPurchaseBonus = 250;

	public Unlockable RandomUnlockable { get { return randomUnlockable; } }
	public Unlockable GemMultiplierUnlockable { get { return gemMultiplierUnlockable; } }

	public Unlockable CurrentCharUnlockable
	{
		// An unknown saved id falls back to the first character, which is also the default when
		// nothing is saved.
		get { return UnlockableWithId((string)Prefs.Get(CURRENT_KEY, characters[0].id)) ?? characters[0]; }
		set { Prefs.Set(CURRENT_KEY, value.id); }
	}

	public List<Unlockable> UnlockedList { get { return GetAllUnlockables().FindAll(u => u.Unlocked); } }

	void Start()
	{
		IAPManager.OnPurchaseComplete += HandleOnPurchaseComplete;
	}

	void OnDestroy()
	{
		IAPManager.OnPurchaseComplete -= HandleOnPurchaseComplete;
	}

	/// <summary>
	/// Every character, then the gem multiplier; the random entry is not among them.
	/// </summary>
	public List<Unlockable> GetAllUnlockables()
	{
		var all = new List<Unlockable>(characters);
		// Added after the characters, so their indices are unchanged and the multiplier comes
		// last.
		all.Add(gemMultiplierUnlockable);
		return all;
	}

	public bool IsRare(Unlockable unlockable)
	{
		return unlockable.isRare;
	}

	public bool IsGemMultiplier(Unlockable unlockable)
	{
		return unlockable == gemMultiplierUnlockable;
	}

	public Unlockable UnlockableWithId(string id)
	{
		if(randomUnlockable.id == id) return randomUnlockable;
		return GetAllUnlockables().Find(u => u.id == id);
	}

	public List<Unlockable> GetListOfLocked(UnlockRequirement requirement)
	{
		return GetAllUnlockables().FindAll(u => u.unlockRequirement == requirement && !u.Unlocked);
	}

	/// <summary>
	/// Unlocks and saves; showUnlockView shows the new character.
	/// </summary>
	public void UnlockUnlockable(Unlockable unlockable, UnlockMethod method, bool showUnlockView)
	{
		unlockable.Unlock();
		Debug.Log("Unlocked " + unlockable.name + " (" + method + ")");
		Prefs.SaveAll();

		if(showUnlockView)
		{
			CharacterUnlockView.ShowWithCharacter(unlockable, true);
		}
	}

	void HandleOnPurchaseComplete(string productID, bool restored)
	{
		Unlockable unlockable = GetAllUnlockables().Find(u => u.IAPid == productID);

		if(unlockable != null && !unlockable.Unlocked)
		{
			// A fresh purchase of a playable item shows the unlock view; restored items and the
			// multiplier unlock quietly.
			UnlockUnlockable(unlockable, UnlockMethod.Purchased, !restored && unlockable.isPlayable);

			// The bonus is paid only for a fresh multiplier purchase, never on restore.
			if(!restored && IsGemMultiplier(unlockable))
			{
				MonoSingleton<GemManager>.Instance.AddGems(gemMultiplierPurchaseBonus);
			}
		}
	}
}
