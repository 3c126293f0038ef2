using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlotMachineView : BaseView
{
	public Button playButton;
	public Text balanceLabel;

	public SlotMachine slotMachine;

	public AudioClip playSound;

	/// <summary>
	/// Guards against a second spin from repeated presses until Show resets it.
	/// </summary>
	bool _played = false;

	#region Unity/Mono Functions

	void Start()
	{
		GemManager.OnGemsChange += HandleOnGemsChange;
	}

	void OnDestroy()
	{
		GemManager.OnGemsChange -= HandleOnGemsChange;
	}
	#endregion

	#region Event Callbacks

	void HandleOnGemsChange (int amount)
	{
		balanceLabel.text = amount.ToString();
	}

	#endregion

	#region Initialization

	public override void Show()
	{
		_played = false;
		playButton.gameObject.SetActive(true);

		balanceLabel.text = GemManager.Instance.Gems.ToString();
		slotMachine.Reset();

		base.Show ();
	}

	#endregion

	#region Events

	public void OnPlayButtonPress()
	{
		if (!_played) 
			PlaySlotMachine();
	}

	#endregion

	#region Slot Machine Stuff

	void PlaySlotMachine()
	{
		_played = true;
		//get the outcome first, that way we can set the reels per and the distance and speed
		playButton.gameObject.SetActive(false);

		//...get outcome
		int gems = SlotMachineManager.Instance.GetReward();

		StartCoroutine(RewardSequence(gems));
	}

	IEnumerator RewardSequence(int amount)
	{
		//play sound and start roll
		SoundManager.Instance.Play(playSound);		

		//play reward sequence, passing how many gems you are to play for
		yield return StartCoroutine(slotMachine.Roll(amount));

		//save stats
		Stats.Add(Stats.SLOTMACHINE_PLAY_COUNT,1);
		Prefs.SaveAll();
		
		
		UIManager.CloseCurrentView(true);
		yield return 0;
	}
	#endregion
}
