/*
 * Holds the character's alive flag and ties its parts together. BeginRun sets Alive and starts the
 * run animation and the CharController. Listeners turn distance changes into the score, air state
 * into jump or run animations, and deaths into effects, then re-raise the death as
 * Character.OnDeath.
 */
using UnityEngine; 

[RequireComponent(typeof(CharDeath))]
[RequireComponent(typeof(CharController))]
[RequireComponent(typeof(CharAnimator))]
[RequireComponent(typeof(CharLifeCheck))]
public class Character : MonoBehaviour 
{
	public static event System.Action<DeathType> OnDeath;

	public GameObject aboveHead;
	public GameObject deathExclamation;

	public bool Alive{ get; private set; }

	CharController _controller;
	CharAnimator _animator;  

	void Start() 
	{
		_controller = GetComponent<CharController>();
		_animator = GetComponent<CharAnimator>();

		deathExclamation.SetActive(false);

		// Alive stays false until BeginRun, so CharController ignores triggers before the run
		// starts.
		Alive = false;

		RegisterListeners();
	}

	void HandleNewDistance(int distance)
	{
		MonoSingleton<ScoreManager>.Instance.SetScore(distance);
	}

	void OnDestroy()
	{
		UnregisterListeners();
	}

	void RegisterListeners()
	{
		CharDeath.OnDeath += HandleOnDeath;
		CharController.OnNewDistance += HandleNewDistance;
		CharController.OnAirStateChange += HandleOnAirStateChange;
	}

	void UnregisterListeners()
	{
		CharDeath.OnDeath -= HandleOnDeath;
		CharController.OnNewDistance -= HandleNewDistance;
		CharController.OnAirStateChange -= HandleOnAirStateChange; 
	}

	public void BeginRun()
	{
		Alive = true;

		_animator.PlayRun();
		_controller.StartRunning();
	}
		
	void HandleOnDeath(DeathType type)
	{
		Alive = false;

		switch(type)
		{
			case DeathType.Fall:
				deathExclamation.SetActive(true);
				break;
			case DeathType.Crush:
				FXManager.PlayPlayerCrush(transform.position);
				break;
			case DeathType.Drown:
				FXManager.PlayPlayerDrown(transform.position);
				break;
		}

		// Raised after Alive is cleared and the death effect is shown; CharSounds listens to this
		// event.
		if (OnDeath != null)
		{
			OnDeath(type);
		}
	}

	void HandleOnAirStateChange(bool inAir)
	{
		if (inAir)
		{
			_animator.PlayJump();
		}
		else
		{
			_animator.PlayRun();
		}
	}
}
