using UnityEngine;

/// <summary>
/// One free play of the slot machine, then a wait for the next, kept in Prefs.
/// </summary>
public class SlotMachineManager : MonoSingleton<SlotMachineManager>
{
	const string NEXT_PLAY_KEY = "SlotMachine_NextPlay";

	public int secondsBetweenPlays = 6 * 60 * 60;
	public int[] rewards = { 25, 50, 75, 100, 150, 250, 500, 999 };

	int NextPlayTime
	{
		get { return (int)Prefs.Get(NEXT_PLAY_KEY, 0); }
		set { Prefs.Set(NEXT_PLAY_KEY, value); }
	}

	public string NextPlayTimeString { get { return WorldTime.TimeString(WorldTime.SecondsFromNow(NextPlayTime)); } }

	public bool PlayAvailable()
	{
		return WorldTime.HasPassed(NextPlayTime);
	}

	/// <summary>
	/// A gem amount under 1000; starts the wait for the next free play.
	/// </summary>
	public int GetReward()
	{
		NextPlayTime = WorldTime.CurrentTime + secondsBetweenPlays;
		return rewards.PickRandom();
	}
}
