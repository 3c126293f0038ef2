public class ClawMachineManager : MonoSingleton<ClawMachineManager>
{
	public int playPrice = 100;

	public bool CanAffordToPlay()
	{
		return CoinsToGo() <= 0;
	}

	/// <summary>
	/// The gems still missing for a play.
	/// </summary>
	public int CoinsToGo()
	{
		return playPrice - MonoSingleton<GemManager>.Instance.Gems;
	}
}
