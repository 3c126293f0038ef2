using UnityEngine;

public class SettingsView : BaseView
{
	public UISwitch muteSwitch;
	public UISwitch remindersSwitch;
	public UISwitch tutorialSwitch;

	public override void Show ()
	{
		base.Show ();
		// The mute switch shows sound on, so its state is the inverse of Muted.
		muteSwitch.State = !SoundManager.Instance.Muted;
		remindersSwitch.State = NotificationManager.notificationsEnabled;
		tutorialSwitch.State = TutorialManager.Instance.TutorialOn;
	}

	public void OnRestorePurchasesButtonPress()
	{
		IAPManager.Instance.RestorePurchases();
	}

	public void OnMuteButtonPress()
	{
		// Switch toggles and returns the new state, which is inverted again to store muted.
		SoundManager.Instance.Muted = !muteSwitch.Switch();
	}

	public void OnRemindersButtonPress()
	{
		NotificationManager.notificationsEnabled = remindersSwitch.Switch();
	}

	public void OnTutorialButtonPress()
	{
		TutorialManager.Instance.TutorialOn = tutorialSwitch.Switch();
	}

	public void OnCreditsButtonPress()
	{
		UIManager.OpenView(typeof(CreditsView),0f);
	}

	public void OnBackButtonPress()
	{
		// With the tutorial on, back starts game preparation so the tutorial directions can run.
		if (tutorialSwitch.State)
		{
			//back button is also used when you first start playing and need to be given the tutorial directions
			UIManager.CloseCurrentView(false);
			GameManager.Instance.PrepareGame();
		}
		else
		{
			//tutorial is off, just return to main view
			UIManager.CloseCurrentView(true);
		}

	}
}
