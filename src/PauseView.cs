/*
 * Pause screen whose play button starts a countdown. After a 0.25-second wait the label shows 3,
 * and it drops by one each second; at 0 the view closes and the game is unpaused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PauseView : BaseView
{
	public GameObject playButton;
	public Text countdownLabel;

	public override void Show()
	{
		base.Show();
		playButton.SetActive(true);
		countdownLabel.gameObject.SetActive(false);
	}

	public void OnPlayButtonPress()
	{
		// Hiding the button keeps a second press from starting another countdown.
		playButton.SetActive(false);
		StartCoroutine(Countdown());
	}

	IEnumerator Countdown()
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.25f));

		int count = 3;
		countdownLabel.text = count.ToString();
		countdownLabel.gameObject.SetActive(true);

		// The label is set after each decrement, so "0" is set just before the view closes.
		while(count > 0)
		{
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
			count--;
			countdownLabel.text = count.ToString();	
		}

		UIManager.CloseCurrentView(true);
		GameManager.Instance.PauseGame (false);
	}
}
