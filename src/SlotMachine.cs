using UnityEngine;
using System.Collections;

public class SlotMachine : MonoBehaviour
{
	public Transform arm;
	public Transform spinnerL;
	public Transform spinnerM;
	public Transform spinnerR;
	public GemShooter gemShooter;

	public AudioClip tickSound;

	private Animation _animation;

	private void Start()
	{
		_animation = GetComponent<Animation>();
	}

	public void Reset() // raw reset, will place the reels in its default position without animation
	{
		// All three reels share one resting angle; Spin measures its target from the current
		// angle, so the reels must start here for the digits to land right.
		this.spinnerL.localRotation = this.spinnerM.localRotation = this.spinnerR.localRotation = Quaternion.Euler(new Vector3(305, 0, 180));
	}

	/// <summary>
	/// Shows amount as three digits right to left, e.g. 472 gives right 2, middle 7, left 4; values
	/// of 1000 or more keep only the last three digits.
	/// </summary>
	public IEnumerator Roll(int amount) // right to left spinning SEQ
	{
		_animation.Play(); // playing command arm animation
		yield return new WaitForSeconds(_animation.clip.length * 0.9f); // after 90% of arm animation finishes spinning

		// The right and middle reels run in parallel, staggered by 0.75 seconds; only the left
		// reel is awaited before the gems fire.
		StartCoroutine(this.Spin(spinnerR, amount % 10)); // spin from the right reel
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(this.Spin(spinnerM, amount / 10 % 10));
		yield return new WaitForSeconds(0.75f);
		yield return StartCoroutine(this.Spin(spinnerL, amount / 100 % 10));
		yield return new WaitForSeconds(0.1f);
		yield return StartCoroutine(gemShooter.ShootGems(amount)); // finish with shooting gems
	}

	private IEnumerator Spin(Transform spinner, int number)
	{
		int initialNumberOfSpins = 6; // use 6 complete turns before stopping at the selected number
		// Each digit is 36 degrees of a 360 degree reel, plus one step of offset; e.g. digit 3
		// gives 6*360 + 4*36 = 2304 degrees backwards.
		float totalSpin = initialNumberOfSpins * 360 + (number + 1) * 36;
		float targetRotation = spinner.localEulerAngles.x - totalSpin;

		Vector3 rot = spinner.localEulerAngles;
		float lastTickRot = rot.x; // tick every 50 degrees
		do
		{
			// Lerp by a fraction of the remaining distance eases out, so the reel never reaches
			// the target alone; the loop exits at a 3 degree threshold instead.
			rot.x = Mathf.Lerp(rot.x, targetRotation, Time.deltaTime * 1.5f); //slowly turn toward target
			spinner.localRotation = Quaternion.Euler(rot);

			if(Mathf.Abs(rot.x - lastTickRot) >= 50)
			{
				MonoSingleton<SoundManager>.Instance.Play(tickSound);
				lastTickRot = rot.x;
			}

			yield return null;
		}
		while(Mathf.Abs(Mathf.Abs(rot.x) - Mathf.Abs(targetRotation)) >= 3); // don't stop until the difference in abs values is less than 3 degrees

		// Snaps the last few degrees so the reel rests exactly on the digit.
		rot.x = targetRotation; // go to accurate target transform
		spinner.localRotation = Quaternion.Euler(rot);
		MonoSingleton<SoundManager>.Instance.Play(tickSound);
		yield return 0;
	}
}
