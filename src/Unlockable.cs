using UnityEngine;

/// <summary>
/// A character of the collection (or the gem multiplier); whether it is unlocked is kept in Prefs.
/// </summary>
[System.Serializable]
public class Unlockable
{
	public static event System.Action<Unlockable> OnUnlocked;

	public string id;
	public string name;
	public GameObject modelPrefab;
	public UnlockRequirement unlockRequirement;
	public bool isPlayable = true;
	public bool isRare;
	public bool unlockedAtStart;
	public string IAPid;
	public string price;
	public string description;

	public string PriceString { get { return price; } }
	public string Description { get { return description; } }

	public bool Unlocked { get { return Prefs.GetBool("Unlocked_" + id, unlockedAtStart); } }

	public void Unlock()
	{
		Prefs.SetBool("Unlocked_" + id, true);
		if(OnUnlocked != null) OnUnlocked(this);
	}
}
