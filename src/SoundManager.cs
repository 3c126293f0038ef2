/*
 * Plays one-shot sound effects for game events through the attached AudioSource, and skips them
 * all while the mute flag saved in Prefs is set.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoSingleton<SoundManager>
{
	const string MUTED_KEY = "Sound_Muted";

	public AudioClip startSound;
	public AudioClip charPreFallSound;
	public AudioClip charFallSound;
	public AudioClip charJumpSound;
	public AudioClip charTurnLeftSound;
	public AudioClip charTurnRightSound;
	public AudioClip charCrushSound;
	public AudioClip charDrownSound;

	public bool Muted
	{
		// This is read from Prefs on each access, so a change takes effect on the next Play call
		// without any cached copy.
		get { return Prefs.GetBool(MUTED_KEY); }
		set { Prefs.SetBool(MUTED_KEY, value); }
	}

	/// <summary>
	/// A null clip, or any clip while muted, plays nothing.
	/// </summary>
	public void Play(AudioClip clip)
	{
		if(clip != null && !Muted)
		{
			// PlayOneShot lets overlapping clips play together instead of cutting off the one
			// already playing.
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	public void PlayStartSound() { Play(startSound); }
	public void PlayCharPreFall() { Play(charPreFallSound); }
	public void PlayCharFall() { Play(charFallSound); }
	public void PlayCharJump() { Play(charJumpSound); }
	public void PlayCharTurnLeft() { Play(charTurnLeftSound); }
	public void PlayCharTurnRight() { Play(charTurnRightSound); }
	public void PlayCharCrush() { Play(charCrushSound); }
	public void PlayCharDrown() { Play(charDrownSound); }
}
