/*
 * Drives the runner from a coroutine. Each frame, Run asks CharLifeCheck whether the character
 * still lives, then moves it diagonally under gravity, reports whole-unit distance along z and
 * collapses segments left behind. Taps come from InputManager, or from TutorialManager events
 * while the tutorial is on. A tap becomes a jump when the character is inside a matching JumpBox,
 * and otherwise a turn that flips the x direction. A tap made while falling is queued and replayed
 * on landing. CharDeath.OnDeath stops input and the run loop, then plays a fall sequence or hands
 * the body to a Rigidbody on crush.
 */
using UnityEngine; 
using System.Collections;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(CharLifeCheck))]
public class CharController : MonoBehaviour, IInputHandler
{
	/// <summary>
	/// Raised only when the floored distance changes, not every frame.
	/// </summary>
	public static event System.Action<int> OnNewDistance;
	/// <summary>
	/// Raised with true when a jump starts and with false on the first grounded frame after being
	/// airborne.
	/// </summary>
	public static event System.Action<bool> OnAirStateChange;
	public static event System.Action OnJump;
	public static event System.Action<TurnDirection> OnTurn;

	/// <summary>
	/// Both start speeds scale the unit direction; ApplyMovement then eases the horizontal speed
	/// toward _maximumSpeed.
	/// </summary>
	float _initialSpeed = 4.1f;
	float _maximumSpeed = 5f;

	float _tutorialSpeed = 3.5f;

	Transform _transform;
	int _distance;

	JumpBox _inJumpBox;
	bool _jumping;
	/// <summary>
	/// Holds a tap made while falling; ApplyMovement replays it on landing and resets it to None.
	/// </summary>
	InputType _playerInputQueued;

	/// <summary>
	/// Set after any move that leaves the controller ungrounded, and passed to
	/// CharLifeCheck.StillAlive every frame.
	/// </summary>
	bool _inAir;

	bool _pausedMovement;

	Segment _currentSegment;

	// Controller params for move
	Vector3 _movementDirection = new Vector3(1f, 0f, 1f);
	float _gravity = -40f;

	// Layer collision stuff
	int _jumpBoxLayer;
	int _crushLayer;
	int _drownLayer;

	CharacterController _charController;
	CapsuleCollider _capsuleCollider;

	CharLifeCheck _lifeCheck;

	Rigidbody _rigidBody;

	Character _character;


	void Start()
	{
		SetupCharacterController();
		SetupCapsuleCollider();

		_character = GetComponent<Character>();
		_lifeCheck = GetComponent<CharLifeCheck>();
		// Layer indices are cached once here and compared in OnTriggerEnter and OnTriggerExit.
		_jumpBoxLayer = LayerMask.NameToLayer("JumpBox");
		_crushLayer = LayerMask.NameToLayer("CrushBox");
		_drownLayer = LayerMask.NameToLayer("DrownBox");
		_transform = transform;

		_transform.rotation = Quaternion.Euler(0, 45, 0);

		_jumping = false;
		_inAir = false;

		// OnDestroy removes this handler, so a destroyed character is no longer called.
		CharDeath.OnDeath += HandleDeath;
	}

	void OnDestroy()
	{
		CharDeath.OnDeath -= HandleDeath;
	}

	void SetupCharacterController()
	{
		_charController = GetComponent<CharacterController>();
		_charController.center = new Vector3(0f, .5f, 0f);
		_charController.radius = .25f;
		_charController.height = 1;
	}

	void SetupCapsuleCollider()
	{
		_capsuleCollider = GetComponent<CapsuleCollider>();
		_capsuleCollider.center = new Vector3(0f, .5f, 0f);
		_capsuleCollider.radius = .25f;
		_capsuleCollider.height = 1;
	}

	/// <summary>
	/// Scales the current _movementDirection and starts Run, so it expects the unit direction and a
	/// single call.
	/// </summary>
	public void StartRunning()
	{
		if (MonoSingleton<TutorialManager>.Instance.TutorialOn)
		{
			TutorialManager.OnTutorialPause += HandleOnTutorialPause;
			TutorialManager.OnTutorialComplete += HandleOnTutorialComplete;
			TutorialManager.OnPlayerTap += HandlePlayerInput;
			// During the tutorial, taps arrive through TutorialManager.OnPlayerTap; InputManager
			// registration waits for tutorial completion.
			_movementDirection *= _tutorialSpeed;
		} else
		{
			MonoSingleton<InputManager>.Instance.Register(this);
			_movementDirection *= _initialSpeed;
		}

		// Started by name so that HandleDeath can stop it with StopCoroutine("Run").
		StartCoroutine("Run");

		_distance = 0;
		_transform.rotation = Quaternion.Euler(0, 225, 0);
	}
			
	void HandleOnTutorialComplete()
	{
		TutorialManager.OnTutorialPause -= HandleOnTutorialPause;
		TutorialManager.OnTutorialComplete -= HandleOnTutorialComplete;
		TutorialManager.OnPlayerTap -= HandlePlayerInput;

		// After the tutorial, taps come from InputManager instead of the tutorial events.
		MonoSingleton<InputManager>.Instance.Register(this);
	}

	void HandleOnTutorialPause(bool paused)
	{
		_pausedMovement = paused;
	}

	/// <summary>
	/// Waits one frame, then checks life, skips while paused, and moves and updates distance and
	/// segment each frame. It ends when StillAlive returns false, which also raises the fall death.
	/// </summary>
	IEnumerator Run()
	{
		yield return null;

		while(true)
		{
			if(!_lifeCheck.StillAlive(_inAir))
			{
				break;
			}

			if(_pausedMovement)
			{
				yield return null;
				continue;
			}

			ApplyMovement();
			CheckDistance();
			UpdateCurrentSegment();

			yield return null;
		}
	}

	/// <summary>
	/// Drown has no case here; taking no more input, from InputManager or the tutorial, and stopping
	/// Run is all it does in this class.
	/// </summary>
	public void HandleDeath(DeathType type)
	{
		MonoSingleton<InputManager>.Instance.Unregister(this);
		TutorialManager.OnTutorialPause -= HandleOnTutorialPause;
		TutorialManager.OnTutorialComplete -= HandleOnTutorialComplete;
		TutorialManager.OnPlayerTap -= HandlePlayerInput;
		StopCoroutine("Run");

		switch(type)
		{
			case DeathType.Fall:
				StartCoroutine(FallDeathSequence());
				break;
			case DeathType.Crush:
				FreeFall();
				break;
		}
	}

	IEnumerator FallDeathSequence()
	{
		// Movement is zeroed and the controller disabled, so the translation below is the only
		// motion.
		_movementDirection = Vector3.zero;
		_charController.enabled = false;

		MonoSingleton<SoundManager>.Instance.PlayCharPreFall();
		yield return new WaitForSeconds(.5f);
		MonoSingleton<SoundManager>.Instance.PlayCharFall();

		// Making the capsule a trigger lets the body pass through geometry while it drops.
		_capsuleCollider.isTrigger = true;

		// Drops 50 units at 50 per second, so about one second; at 60 fps each frame moves about
		// 0.83.
		float fallSpeed = 50.0f;
		float distanceLeft = 50f;
		while(distanceLeft > 0)
		{
			float distance = fallSpeed * Time.deltaTime;
			_transform.Translate(Vector3.down * distance, Space.World);

			distanceLeft -= distance;

			yield return 0;
		}
	}

	/// <summary>
	/// Only presses count as input; tap and drag callbacks do nothing.
	/// </summary>
	public void OnPress(Vector2 pos)
	{
		HandlePlayerInput();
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

	void ApplyMovement()
	{
		// z grows toward _maximumSpeed at 0.125 per second, and x copies z's size while keeping
		// its sign; going from 4.1 to 5 takes 0.9 / 0.125 = 7.2 seconds.
		if (_movementDirection.z < _maximumSpeed)
		{
			_movementDirection.z = Mathf.MoveTowards(_movementDirection.z, _maximumSpeed, Time.deltaTime * .125f);

			if (_movementDirection.x > 0)
			{
				_movementDirection.x = _movementDirection.z;
			}
			else
			{
				_movementDirection.x = -_movementDirection.z;
			}
		}
			
		// On the ground the fall speed starts again from zero, so it does not build up while running.
		if (_charController.isGrounded && _movementDirection.y < 0)
		{
			_movementDirection.y = 0f;
		}

		// Vertical speed falls by 40 per second, so a jump of 9 peaks after about 0.225 seconds.
		_movementDirection.y += _gravity * Time.deltaTime;

		// Move takes a displacement, so velocity is multiplied by deltaTime.
		_charController.Move(_movementDirection * Time.deltaTime);

		if (!_charController.isGrounded)
		{
			_inAir = true;
		}

		// The first grounded move after a jump or any airborne frame counts as landing and clears
		// both flags.
		if(_jumping || _inAir)
		{
			if (_charController.isGrounded)
			{
				_jumping = false;
				_inAir = false;

				if(OnAirStateChange != null)
				{
					OnAirStateChange(_inAir);
				}

				//Check to see if there was an input that happened while we were hanging in the air
				if (_playerInputQueued != InputType.None)
				{
					HandlePlayerInput();
					_playerInputQueued = InputType.None;
				}
			}
		}
	}

	/// <summary>
	/// When grounded, input jumps if EligibleToJump and turns otherwise. While falling it is
	/// queued, and while rising it is dropped.
	/// </summary>
	void HandlePlayerInput()
	{
		//Do nothing if our character controller is null
		if (_charController != null)
		{
			//Check to perform jump or turn if grounded (ignore if in air)
			if (_charController.isGrounded)
			{
				if (EligibleToJump()) //Is in range of a jump box
				{
					Jump();
				}
				else
				{
					ChangeDirection();
				}
			}
			else if (_charController.velocity.y < 0) //When the player hits the tap button and the character is falling
			{
				_playerInputQueued = InputType.Tap;
			}
		}
	}

	/// <summary>
	/// A box counts when its segment is the current one, or a Segment_3x1, and faces the run
	/// direction; a box with no segment uses the current segment's direction.
	/// </summary>
	bool EligibleToJump()
	{
		if(_inJumpBox != null)
		{
			if(_inJumpBox.ParentSegment != null)
			{
				if(_inJumpBox.ParentSegment == _currentSegment || _inJumpBox.ParentSegment.id == SegmentID.Segment_3x1)
				{
					if(IsFacingSameDirectionAsSegment(_inJumpBox.ParentSegment))
					{
						return true;
					}
				}
			}
			else if(IsFacingSameDirectionAsSegment(_currentSegment))
			{
				return true;
			}
		}

		return false;
	}

	void CheckDistance()
	{
		// Floors z by the run unit; e.g. z of 7.9 with a unit of 2 would give 3.
		int newDistanceInUnits = Mathf.FloorToInt(_transform.position.z / GameConstants.runUnitDistance);

		if(newDistanceInUnits != _distance)
		{
			_distance = newDistanceInUnits;

			if(OnNewDistance != null)
			{
				OnNewDistance(_distance);
			}
		}
	}

	/// <summary>
	/// On a segment change, the segment behind the new one collapses, but only when a previous
	/// current segment existed; the new one then starts its collapse countdown.
	/// </summary>
	void UpdateCurrentSegment()
	{
		var newSeg = _lifeCheck.LastKnownSegment;

		if(newSeg != null && newSeg != _currentSegment)
		{
			if(_currentSegment != null) //If the new segment is not the segment we're on, mark the previous segment (if there is one) to collapse and trigger the physics
			{
				var prevSegment = MonoSingleton<LevelBuilder>.Instance.SegmentBehind(newSeg);

				if(prevSegment != null)
				{
					prevSegment.Collapse();
				}
			}

			_currentSegment = newSeg;
			_currentSegment.BeginCountdownToCollapse();
		}
	}

	void Jump()
	{
		if(_charController.isGrounded)
		{
			if (_inJumpBox != null)
			{
				// A jump box supplies its own jump speed; otherwise the jump uses 9.
				_movementDirection.y = _inJumpBox.jumpSpeed;
			}
			else
			{
				_movementDirection.y = 9f;
			}

			_jumping = true;

			if(OnAirStateChange != null)
			{
				OnAirStateChange(_jumping);
			}

			if(OnJump != null)
			{
				OnJump();
			}
		}
	}

	bool IsFacingSameDirectionAsSegment(Segment segment)
	{
		if(segment == null)
		{
			return false;
		}

		// Left segments need negative x and Right segments need positive x; any other direction
		// never matches.
		return (segment.Direction == SegmentDirection.Left && _movementDirection.x < 0)
			|| (segment.Direction == SegmentDirection.Right && _movementDirection.x > 0);
	}

	void ChangeDirection()
	{
		// Negating x switches between the two diagonals, and negating the Euler angles mirrors the
		// facing, e.g. 225 becomes -225, which equals 135.
		_movementDirection.x *= -1f;

		_transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles * -1f);

		if(OnTurn != null)
		{
			var dir = (_movementDirection.x < 0) ? TurnDirection.Left : TurnDirection.Right;
			OnTurn(dir);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// Triggers are ignored until BeginRun sets Alive and again once death clears it.
		if (_character != null && _character.Alive)
		{
			if(col.gameObject.layer == _jumpBoxLayer)
			{
				_inJumpBox = col.GetComponent<JumpBox>();
			}
			else if(col.gameObject.layer == _crushLayer)
			{
				CharDeath.TriggerDeath(DeathType.Crush);
			}
			else if(col.gameObject.layer == _drownLayer)
			{
				CharDeath.TriggerDeath(DeathType.Drown);
			}
		}
	}

	/// <summary>
	/// Reuses or adds a Rigidbody and makes it non-kinematic with gravity so that physics carries
	/// the body down; rotation stays frozen.
	/// </summary>
	void FreeFall()
	{
		if(_rigidBody == null)
		{
			_rigidBody = _transform.GetComponent<Rigidbody>();

			if(_rigidBody == null)
			{
				_rigidBody = gameObject.AddComponent<Rigidbody>();
			}
		}

		_rigidBody.freezeRotation = true;
		_rigidBody.useGravity = true;
		_rigidBody.isKinematic = false;
	}

	void OnTriggerExit(Collider col)
	{
		// Leaving any box on the jump layer clears _inJumpBox, whichever box it held.
		if(col.gameObject.layer == _jumpBoxLayer)
		{
			_inJumpBox = null;
		}
	}
}
