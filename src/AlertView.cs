/*
 * A shared alert panel driven through static calls: ShowMessage and ShowSpinner each open the view
 * through UIManager and reconfigure it, and Dismiss closes it. The optional button's callback is
 * held in a static field that OnButtoPress runs before closing. The spinner animates its text with
 * an endless coroutine, so both show methods stop coroutines first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;

public class AlertView : BaseView
{
	public Text messageText;
	public Button button;
	public Text buttonText;
	public Button closeButton;
	public AudioClip alertSound;

	/// <summary>
	/// Static, so one callback is shared by every alert; each ShowMessage call that passes button
	/// text replaces it.
	/// </summary>
	public static System.Action onButtonPressAction; // the action that the Alert button performs (could be OK, Exit Game, Like Us on Facebook, Rate us etc)

	public static void ShowMessage(string message, string buttonMessage = null, System.Action onButtonPress = null, bool playSound = true)
	{
		AlertView alertView = UIManager.OpenView(typeof(AlertView)) as AlertView;
		if(alertView != null)
		{
			// Without this, a spinner's AnimateString left running would keep overwriting the new
			// message every 0.2 seconds.
			alertView.StopAllCoroutines();  // stop any animations its currently hosting
			alertView.messageText.gameObject.SetActive(true);
			alertView.messageText.text = message;

			if(buttonMessage != null)
			{
				alertView.button.gameObject.SetActive(true);
				alertView.buttonText.text = buttonMessage;

				onButtonPressAction = onButtonPress;
			}
			else
			{
				alertView.button.gameObject.SetActive(false);
			}
			alertView.closeButton.gameObject.SetActive(true);

			// play sound
			if (playSound) MonoSingleton<SoundManager>.Instance.Play(alertView.alertSound);
		}
	}

	public static void ShowSpinner(string message)
	{
		AlertView alertView = UIManager.OpenView(typeof(AlertView)) as AlertView;
		if(alertView != null)
		{
			alertView.StopAllCoroutines();  // stop any animations its currently hosting
			alertView.button.gameObject.SetActive(false);
			// With both buttons hidden the user has no way to close a spinner, so the caller
			// closes it with Dismiss.
			alertView.closeButton.gameObject.SetActive(false);
			alertView.messageText.gameObject.SetActive(true);

			alertView.StartCoroutine(alertView.AnimateString(message));
		}
	}

	public static void Dismiss()
	{
		UIManager.CloseView(typeof(AlertView));
	}

	// --------------------
	// ---INSTANCE STUFF---
	// --------------------
	private IEnumerator AnimateString(string message, float delay = 0.2f)
	{
		// The text grows one character per delay, then trims characters from the front, and
		// repeats: "abc" shows a, ab, abc, bc, c, an empty string, then a again. The message needs
		// at least one character for Substring(0,1).
		string original = message;
		string current = message.Substring(0,1);
		int size = 1;

		messageText.text = current;
		while(true)
		{
			while(size < original.Length)
			{
				yield return new WaitForSeconds(delay);
				size++;
				current = original.Substring(0, size);
				messageText.text = current;
			}

			size = original.Length;
			while(size > 0)
			{
				yield return new WaitForSeconds(delay);
				size--;
				current = original.Substring(original.Length - size, size);
				messageText.text = current;
			}
		}
	}

	// onclick actions
	public void OnButtoPress()
	{
		// The callback runs before the view closes, while the alert is still open.
		if(onButtonPressAction != null) onButtonPressAction();
		Dismiss();
	}
}
