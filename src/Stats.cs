/// <summary>
/// Counters kept in Prefs.
/// </summary>
public static class Stats
{
	public const string GAMES_PLAYED = "Stats_GamesPlayed";
	public const string ADS_WATCHED = "Stats_AdsWatched";
	public const string SLOTMACHINE_PLAY_COUNT = "Stats_SlotMachinePlayCount";

	public static int Get(string stat)
	{
		return (int)Prefs.Get(stat, 0);
	}

	/// <summary>
	/// Returns the new total.
	/// </summary>
	public static int Add(string stat, int amount)
	{
		int total = Get(stat) + amount;
		Prefs.Set(stat, total);
		return total;
	}
}
