/*
 * Keeps the gem total in Prefs under the Gems key, defaulting to 0, and raises OnGemsChange with
 * the new total after every AddGems. Spending is AddGems with a negative amount, as the claw
 * machine does.
 */
using UnityEngine;

public class GemManager : MonoSingleton<GemManager>
{
	const string GEMS_KEY = "Gems";

	public static event System.Action<int> OnGemsChange;

	public int adRewardAmount = 25;

	public int Gems
	{
		get { return (int)Prefs.Get(GEMS_KEY, 0); }
		private set { Prefs.Set(GEMS_KEY, value); }
	}

	void Start()
	{
		Gem.OnGemCollect += HandleOnGemCollect;
	}

	void OnDestroy()
	{
		Gem.OnGemCollect -= HandleOnGemCollect;
	}

	public void AddGems(int amount)
	{
		Gems += amount;
		if(OnGemsChange != null) OnGemsChange(Gems);
	}

	/// <summary>
	/// Collected gems count gemMultiplierAmount times once the multiplier is owned.
	/// </summary>
	void HandleOnGemCollect(int value)
	{
		CollectionManager collectionManager = MonoSingleton<CollectionManager>.Instance;
		// A gem worth 1 adds 2 with the default multiplier amount.
		AddGems(collectionManager.GemMultiplierUnlockable.Unlocked ? value * collectionManager.gemMultiplierAmount : value);
	}
}
