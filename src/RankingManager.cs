using Platform;

/// <summary>
/// Signs in to the platform's leaderboard at start.
/// </summary>
public class RankingManager : MonoSingleton<RankingManager>
{
	public bool Authenticated { get { return Leaderboard.Authenticated; } }

	void Start()
	{
		Leaderboard.Authenticate();
	}

	public void ShowRanking()
	{
		Leaderboard.Show();
	}
}
