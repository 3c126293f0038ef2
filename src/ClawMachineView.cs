using UnityEngine;
using UnityEngine.UI;

public class ClawMachineView : BaseView
{
	public ClawMachine clawMachine;
	public Button backButton;
	public Text balanceLabel;

	private void Start()
	{
		// Subscribed in Start and removed in OnDestroy, so the handlers stay attached while the
		// view is hidden.
		ClawMachine.OnMachineStartPlaying += HandleOnMachineStartPlaying;
		GemManager.OnGemsChange += HandleOnGemsChange;
	}

	private void OnDestroy()
	{
		ClawMachine.OnMachineStartPlaying -= HandleOnMachineStartPlaying;
		GemManager.OnGemsChange -= HandleOnGemsChange;
	}

	public override void Show ()
	{
		base.Show();

		// Resetting on every show brings back the back button that HandleOnMachineStartPlaying
		// hid.
		ResetMachine();

		//Animate perspective transition
		MonoSingleton<PerspectiveUICamera>.Instance.PlayClawZoomIn();

		//Register the claw machine for input
		MonoSingleton<InputManager>.Instance.Register(clawMachine);

		// update balance
		this.balanceLabel.text = MonoSingleton<GemManager>.Instance.Gems.ToString();
	}

	public override void OnFocus ()
	{
		base.OnFocus();

		//Register the claw machine for input
		MonoSingleton<InputManager>.Instance.Register(clawMachine);

		// update balance
		this.balanceLabel.text = MonoSingleton<GemManager>.Instance.Gems.ToString();
	}
	
	public override void OnLostFocus ()
	{
		base.OnLostFocus ();

		//Unregister the claw machine from input
		MonoSingleton<InputManager>.Instance.Unregister(clawMachine);
	}

	private void HandleOnMachineStartPlaying()
	{
		//Starts playing, hide the back button
		this.backButton.gameObject.SetActive(false);
	}

	private void HandleOnGemsChange(int amount)
	{
		//Update balance 
		this.balanceLabel.text = amount.ToString();
	}

	public override void Hide(bool animated)
	{
		base.Hide(animated);

		//Unregister the claw machine from input
		MonoSingleton<InputManager>.Instance.Unregister(clawMachine);

		//Reset the perspective camera
		MonoSingleton<PerspectiveUICamera>.Instance.Reset();
	}

	private void ResetMachine()
	{
		//Ensure the back button is visible
		this.backButton.gameObject.SetActive(true);
		this.clawMachine.Reset();
	}
}
