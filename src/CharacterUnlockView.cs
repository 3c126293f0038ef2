/*
 * Presents a character the player just obtained. ShowWithCharacter opens the view and configures
 * it: a new character gets the play, share and claw machine buttons, while a repeated one gets
 * only the recycle button. Recycling clears the model and runs a coroutine that shoots 10 gems,
 * counting them through GemShooter.OnGemShot, then brings back the play and claw machine buttons.
 * _currentUnlockable, set during setup, is what the play and share buttons act on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class CharacterUnlockView : BaseView
{
	public Text nameText;
	public Text newText;
	public Text recycleAmountText;
	public Button playButton;
	public Button recycleButton;
	public Button shareButton;
	public Button clawMachine;
	public Transform characterSpot;
	public GemShooter gemShooter;

	public AudioClip newCharSound;
	public AudioClip newCharYaySound; //A sound that commonly plays after a new character unlocks
	public AudioClip repeatedCharSound;

	private Unlockable _currentUnlockable = null;

	// static convenience unlockable
	public static void ShowWithCharacter(Unlockable character, bool isNew = true)
	{
		CharacterUnlockView characterUnlockView = UIManager.OpenView(typeof(CharacterUnlockView)) as CharacterUnlockView;
		if(characterUnlockView != null)
		{
			characterUnlockView.SetupWithCharacter(character, isNew);
		}
	}

	private void SetupWithCharacter(Unlockable character, bool isNew)
	{
		// Every control's visibility is set here, because the view is reused and may still show
		// the state left by an earlier character or by a recycle sequence.
		this.newText.gameObject.SetActive(isNew);
		this.playButton.gameObject.SetActive(isNew);
		this.recycleButton.gameObject.SetActive(!isNew);
		this.clawMachine.gameObject.SetActive(isNew);
		this.shareButton.gameObject.SetActive(isNew);
		this.nameText.gameObject.SetActive(true);
		this.recycleAmountText.gameObject.SetActive(false);

		this.nameText.text = character.name;

		// clear all previous characters
		foreach(Transform child in this.characterSpot)
		{
			if(child != this.characterSpot)
			{
				// Unity defers Destroy to the end of the frame, so children can be destroyed while
				// the loop is still iterating over them.
				Destroy(child.gameObject);
			}
		}

		// create the character object
		this.characterSpot.gameObject.AddChild(character.modelPrefab);
		_currentUnlockable = character;

		if(isNew)
		{
			//Show the new text
			this.newText.text = MonoSingleton<CollectionManager>.Instance.IsRare(character) ? "New Rare!" : "New!";

			//Play sounds
			MonoSingleton<SoundManager>.Instance.Play(newCharSound);
			MonoSingleton<SoundManager>.Instance.Play(newCharYaySound);
		}
		else
		{
			//Play sound
			MonoSingleton<SoundManager>.Instance.Play(repeatedCharSound);
		}

		FXManager.PlayNewCharacter(this.characterSpot.gameObject);
	}

	public void OnPlayButtonPress()
	{
		//Close this UI
		UIManager.CloseCurrentView();

		// The chosen character has to be stored before PrepareGame so that the game starts with
		// it.
		MonoSingleton<CollectionManager>.Instance.CurrentCharUnlockable = this._currentUnlockable;
		MonoSingleton<GameManager>.Instance.PrepareGame();
	}

	public void OnRecycleButtonPress()
	{
		this.StartCoroutine(PlayRecycleSequence());
	}

	public void OnShareButtonPress()
	{
		// The callback runs once ScreenshotCamera delivers the image, and then hands it off to
		// ShareManager.
		Action<Texture2D> screenshotCb = (screenshot) => 
		{
			//The message to be sent
			string shareMsg = "Check out what I unlocked on Cliffy Run! www.game-download.example";
			//Share the image and msg
			MonoSingleton<ShareManager>.Instance.ShareImage(screenshot, shareMsg);
		};

		MonoSingleton<ScreenshotCamera>.Instance.TakeNewCharacterScreenshot(_currentUnlockable.modelPrefab, _currentUnlockable.name, screenshotCb);
	}

	public void OnClawMachineButtonPress()
	{
		UIManager.CloseCurrentView(); //Close this view
		UIManager.OpenView(typeof(ClawMachineView)); //Open claw machine view
	}

	IEnumerator PlayRecycleSequence()
	{
		// The play button stays hidden until the gems finish; it was already hidden for repeated
		// characters.
		this.newText.gameObject.SetActive(false);
		this.recycleButton.gameObject.SetActive(false);
		this.shareButton.gameObject.SetActive(false);
		this.clawMachine.gameObject.SetActive(false);
		this.recycleAmountText.gameObject.SetActive(true);
		this.nameText.gameObject.SetActive(true);

		// The "10" in this label has to match the ShootGems(10) call below.
		this.nameText.text = "Recycled for\n10 gems!";
		this.recycleAmountText.text = string.Empty;

		// clear all previous characters
		foreach(Transform child in this.characterSpot)
		{
			if(child != this.characterSpot)
			{
				Destroy(child.gameObject);
			}
		}

		int gemCount = 0;
		System.Action UpdateGemsText = delegate 
		{
			// The pre-increment makes the first shot read "+1" rather than "+0".
			this.recycleAmountText.text = "+" + ++gemCount;
		};

		GemShooter.OnGemShot += UpdateGemsText; // subscribe to this event

		// Yielding on the started coroutine waits for every gem to be shot before the handler is
		// removed and the buttons come back.
		yield return StartCoroutine(this.gemShooter.ShootGems(10));


		GemShooter.OnGemShot -= UpdateGemsText; // unsubscribe from this event

		this.playButton.gameObject.SetActive(true);
		this.clawMachine.gameObject.SetActive(true);
	}
}
