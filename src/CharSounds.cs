/*
 * Plays character sounds on game start, turn, jump and death, pairing a SoundManager effect with a
 * random clip for that sound type. Start builds a type-to-clips dictionary from the inspector
 * array and subscribes to the static events, and OnDestroy unsubscribes. A copy placed under a
 * Canvas removes itself before subscribing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharSounds : MonoBehaviour
{
	[System.Serializable] public struct SoundsForType
	{
		public CharacterSoundTypes type;
		public AudioClip[] clips;
	} public SoundsForType[] sounds;

	Dictionary<CharacterSoundTypes, AudioClip[]> _typeToSoundsDic = new Dictionary<CharacterSoundTypes, AudioClip[]>();

	void Start()
	{
		if (UITools.FindComponentInParents<Canvas>(transform) != null)
		{
			Destroy(this);
			return;
		}

		foreach(var sfxType in sounds)
		{
			// Dictionary.Add throws on a repeated key, so each sound type may appear only once in
			// sounds.
			_typeToSoundsDic.Add(sfxType.type, sfxType.clips);
		}

		GameManager.OnGameStart += HandleOnStart;
		CharController.OnTurn += HandleOnTurn;
		CharController.OnJump += HandleOnJump;
		Character.OnDeath += HandleOnDeath;
	}

	void OnDestroy()
	{
		GameManager.OnGameStart -= HandleOnStart;
		CharController.OnTurn -= HandleOnTurn;
		CharController.OnJump -= HandleOnJump;
		Character.OnDeath -= HandleOnDeath;
	}

	void HandleOnStart()
	{
		MonoSingleton<SoundManager>.Instance.PlayStartSound();
		PlayRandomSound(CharacterSoundTypes.Start);
	}

	void HandleOnTurn(TurnDirection direction = TurnDirection.Right)
	{
		PlayRandomSound(CharacterSoundTypes.Turn);
	
		// Any direction other than Left plays the right-turn effect.
		if (direction == TurnDirection.Left)
		{
			MonoSingleton<SoundManager>.Instance.PlayCharTurnLeft();
		}
		else
		{
			MonoSingleton<SoundManager>.Instance.PlayCharTurnRight();
		}
	}

	void HandleOnJump()
	{
		MonoSingleton<SoundManager>.Instance.PlayCharJump();
		PlayRandomSound(CharacterSoundTypes.Jump);
	}

	void HandleOnDeath(DeathType deathType)
	{
		// Only the crush and drown cases add a SoundManager effect; a fall plays just its random
		// clip.
		switch (deathType)
		{
		case DeathType.Fall:
			PlayRandomSound(CharacterSoundTypes.DeathFall);
			break;
		case DeathType.Crush:
			MonoSingleton<SoundManager>.Instance.PlayCharCrush();
			PlayRandomSound(CharacterSoundTypes.DeathCrush);
			break;
		case DeathType.Drown:
			MonoSingleton<SoundManager>.Instance.PlayCharDrown();
			PlayRandomSound(CharacterSoundTypes.DeathDrown);
			break;
		default:
			break;
		}
	}

	void PlayRandomSound(CharacterSoundTypes type)
	{
		AudioClip[] clips = null;

		// A type with no entry plays nothing; a listed type passes its clips to PickRandom.
		if(_typeToSoundsDic.TryGetValue(type, out clips))
		{
			//Play random clip at current location
			MonoSingleton<SoundManager>.Instance.Play(clips.PickRandom());
		}
	}
}
