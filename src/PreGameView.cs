using UnityEngine;

public class PreGameView : BaseView
{
	public CanvasFade fadeImage;

	public Animation logoAnimation;

	public GameObject[] hideOnPlay;

	public AudioClip logoSwooshInSound;
	public AudioClip logoSwooshOutSound;

	#region Unity/Mono Functions

	void Awake()
	{
		GameManager.OnGameReady += HandleOnGameReady;
	}

	void OnDestroy()
	{
		GameManager.OnGameReady -= HandleOnGameReady;
	}
	
	#endregion

	#region Event Callbacks

	void HandleOnGameReady ()
	{
		//game is done preparing, show start button
		fadeImage.FadeOut();
	}

	#endregion

	#region Initialization

	/// <summary>
	/// Cancels any pending CloseView from an animated Hide, so reopening during the swoop-out is
	/// not closed by the old timer.
	/// </summary>
	public override void Show ()
	{
		//cancel any closeviews happening
		CancelInvoke("CloseView");

		//play one way animation
		logoAnimation.Play("SwoopIn");

		//fade image
		if (!GameManager.Instance.GameReady) {
			// While the game is still preparing the fade image covers the screen;
			// HandleOnGameReady fades it out later.
			fadeImage.FadeIn ();
		} else {
			fadeImage.SetAlpha (0f);	
		}

		//play sounds
		SoundManager.Instance.Play(logoSwooshInSound);

		//reenable ui
		foreach (GameObject go in hideOnPlay)
		{
			go.SetActive(true);
		}

		base.Show ();
	}

	//fixes issue where the input manager is not unregistered when the back button is pressed
	public override void OnFocus ()
	{
		base.OnFocus ();
		Show ();
	}

	/// <summary>
	/// Animated hide unregisters input at once but only really closes after the SwoopOut clip
	/// length.
	/// </summary>
	public override void Hide (bool animated)
	{
		//only hide after animation
		if (animated)
		{
			InputManager.Instance.Unregister(this);

			AnimationClip clip = logoAnimation["SwoopOut"].clip;
			logoAnimation.Play(clip.name);

			SoundManager.Instance.Play(logoSwooshOutSound);

			foreach (GameObject go in hideOnPlay)
			{
				go.SetActive(false);
			}

			Invoke("CloseView",clip.length);
		}
		else
			base.Hide (animated);
	}

	/// <summary>
	/// Also callable directly by buttons, skipping the animation and cancelling any scheduled
	/// close.
	/// </summary>
	void CloseView()
	{
		CancelInvoke("CloseView");
		base.Hide(false);
	}

	#endregion

	#region Events
	public void OnSettingsButtonPress()
	{
		CloseView();
		UIManager.OpenView(typeof(SettingsView));
	}

	public void OnClawMachineButtonPress()
	{
		CloseView();
		UIManager.OpenView(typeof(ClawMachineView));
	}
	
	public void OnStartGameButtonPress()
	{
		UIManager.OpenView(typeof(HUDView));
		GameManager.Instance.BeginRun();
	}
	#endregion
}
