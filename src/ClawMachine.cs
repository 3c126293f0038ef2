/*
 * A press while idle and affordable spends the play price in gems, saves, and starts a coroutine
 * that lowers the claw by dropDepth, raises it back, then awards a random character from the
 * gamble-or-pay pool. _playing blocks new presses until the prize is handed out. Reset cancels a
 * play in progress and puts the claw back, without returning the gems.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A press pays for a play: the claw goes down and up and wins a random pay-or-gamble character.
/// </summary>
public class ClawMachine : MonoBehaviour, IInputHandler
{
	public static event System.Action OnMachineStartPlaying;

	public Transform claw;
	public float dropDepth = 2f;
	public float clawSpeed = 4f;
	public AudioClip winSound;

	bool _playing;
	Vector3 _clawStart;

	void Awake()
	{
		_clawStart = claw.localPosition;
	}

	public void Reset()
	{
		StopAllCoroutines();
		_playing = false;
		claw.localPosition = _clawStart;
	}

	public void OnPress(Vector2 pos)
	{
		if(_playing || !MonoSingleton<ClawMachineManager>.Instance.CanAffordToPlay()) return;

		_playing = true;
		MonoSingleton<GemManager>.Instance.AddGems(-MonoSingleton<ClawMachineManager>.Instance.playPrice);
		Prefs.SaveAll();

		if(OnMachineStartPlaying != null) OnMachineStartPlaying();
		StartCoroutine(Play());
	}

	IEnumerator Play()
	{
		Vector3 bottom = _clawStart + Vector3.down * dropDepth;

		while(claw.localPosition != bottom)
		{
			// The Lerp fraction is clawSpeed times the frame time over the remaining distance, so
			// the claw moves clawSpeed units a second; 2 units away at speed 4 and 0.1 s a frame
			// it moves 0.4. The cap at 1 lands it exactly on the target, which ends the loop.
			claw.localPosition = Vector3.Lerp(claw.localPosition, bottom, Mathf.Min(1f, Time.deltaTime * clawSpeed / Vector3.Distance(claw.localPosition, bottom)));
			yield return null;
		}
		while(claw.localPosition != _clawStart)
		{
			claw.localPosition = Vector3.Lerp(claw.localPosition, _clawStart, Mathf.Min(1f, Time.deltaTime * clawSpeed / Vector3.Distance(claw.localPosition, _clawStart)));
			yield return null;
		}

		CollectionManager collectionManager = MonoSingleton<CollectionManager>.Instance;
		Unlockable prize = collectionManager.GetAllUnlockables().FindAll(u => u.unlockRequirement == UnlockRequirement.GambleOrPayToUnlock).PickRandom();
		bool isNew = !prize.Unlocked;

		if(isNew)
		{
			collectionManager.UnlockUnlockable(prize, UnlockMethod.ClawMachine, false);
		}

		MonoSingleton<SoundManager>.Instance.Play(winSound);
		_playing = false;
		CharacterUnlockView.ShowWithCharacter(prize, isNew);
	}

	public void OnTap(Vector2 pos)
	{
	}

	public void OnDrag(DragType type)
	{
	}

	public void OnDragEnded()
	{
	}
}
