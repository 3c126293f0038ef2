/*
 * Keeps the current game's score, stores the highest score in Prefs, and raises OnScoreChange with
 * each new score.
 */
using UnityEngine;

public class ScoreManager : MonoSingleton<ScoreManager>
{
	const string TOP_SCORE_KEY = "TopScore";

	public static event System.Action<int> OnScoreChange;

	public int GameScore { get; private set; }
	public bool GotTopScore { get; private set; }

	public int TopScore
	{
		get { return (int)Prefs.Get(TOP_SCORE_KEY, 0); }
		private set { Prefs.Set(TOP_SCORE_KEY, value); }
	}

	/// <summary>
	/// A score over the top score becomes the new top score.
	/// </summary>
	public void SetScore(int score)
	{
		GameScore = score;

		// The check is strictly greater, so tying the top score does not set GotTopScore; once
		// set, it stays true until ResetScore.
		if(score > TopScore)
		{
			TopScore = score;
			GotTopScore = true;
		}

		if(OnScoreChange != null) OnScoreChange(score);
	}

	public void ResetScore()
	{
		GotTopScore = false;
		SetScore(0);
	}
}
