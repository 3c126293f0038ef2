/*
 * Both planks are shown again on every spawn; while a game runs, the left plank may hide once the
 * score reaches onePlankLessScore, and the right plank once it reaches twoPlanksLessScore.
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{
	public GameObject leftPlank, rightPlank;
	public int onePlankLessScore = 100;
	public int twoPlanksLessScore = 150;
	public int chanceForHide = 50;
	
	void OnSpawned()
	{
		leftPlank.SetActive(true);
		rightPlank.SetActive(true);
		
		if(MonoSingleton<GameManager>.Instance.GameRunning)
		{
			if(MonoSingleton<ScoreManager>.Instance.GameScore >= onePlankLessScore)
			{
				// Random.Range(1,101) yields 1 to 100, so a chanceForHide of 50 keeps the plank
				// for rolls 51 to 100 and hides it half the time.
				leftPlank.SetActive(Random.Range(1,101) > chanceForHide);
			}
			
			if(MonoSingleton<ScoreManager>.Instance.GameScore >= twoPlanksLessScore)
			{
				rightPlank.SetActive(Random.Range(1,101) > chanceForHide);
			}
		}
	}
}
