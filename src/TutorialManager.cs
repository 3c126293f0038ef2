/*
 * Runs the opening turns of a run as a tutorial. On game start, if the saved flag is on, it
 * registers with the InputManager. From then on, Update pauses once per segment, when the
 * character comes within pauseDistance of that segment's end; the pause raises
 * OnTutorialPause(true) and opens the overlay's speech bubble. A press ends the pause, and only
 * presses that end a pause count down _turnsLeft. When the count reaches zero, the tutorial
 * unregisters, clears and saves the flag, and raises OnTutorialComplete.
 */
using UnityEngine;

/// <summary>
/// In a run with the tutorial on, takes the taps and hands them on; before each of the first turns
/// it pauses the runner under a speech bubble until a tap, then turns itself off.
/// </summary>
public class TutorialManager : MonoSingleton<TutorialManager>, IInputHandler
{
	const string TUTORIAL_KEY = "TutorialOn";

	public static event System.Action<bool> OnTutorialPause;
	public static event System.Action OnTutorialComplete;
	public static event System.Action OnPlayerTap;

	public int tutorialTurns = 3;
	public float pauseDistance = 0.2f;
	public string turnMessage = "Tap to turn!";

	bool _running;
	bool _paused;
	int _turnsLeft;
	/// <summary>
	/// Last segment paused on or pressed on, so the same segment never pauses twice.
	/// </summary>
	Segment _pausedOn;

	public bool TutorialOn
	{
		// Defaults to true, so the tutorial runs until it has once been completed.
		get { return Prefs.GetBool(TUTORIAL_KEY, true); }
		set { Prefs.SetBool(TUTORIAL_KEY, value); }
	}

	void Start()
	{
		GameManager.OnGameStart += HandleOnGameStart;
		GameManager.OnGameEnd += HandleOnGameEnd;
	}

	void OnDestroy()
	{
		GameManager.OnGameStart -= HandleOnGameStart;
		GameManager.OnGameEnd -= HandleOnGameEnd;
	}

	void HandleOnGameStart()
	{
		if(TutorialOn)
		{
			_running = true;
			_paused = false;
			_pausedOn = null;
			_turnsLeft = tutorialTurns;
			MonoSingleton<InputManager>.Instance.Register(this);
		}
	}

	void HandleOnGameEnd()
	{
		if(_running)
		{
			// A pause still open at game end is closed first, so listeners get
			// OnTutorialPause(false) and the bubble view closes.
			if(_paused) SetPaused(false);
			Stop();
		}
	}

	void Update()
	{
		if(!_running || _paused) return;

		Character character = MonoSingleton<GameManager>.Instance.character;
		Segment segment = character.GetComponent<CharLifeCheck>().LastKnownSegment;

		// With pauseDistance 0.2, a new segment pauses once the character is 0.2 or less from its
		// end.
		if(segment != null && segment != _pausedOn && segment.DistanceToEnd(character.transform.position) <= pauseDistance)
		{
			_pausedOn = segment;
			SetPaused(true);
		}
	}

	void SetPaused(bool paused)
	{
		_paused = paused;
		if(OnTutorialPause != null) OnTutorialPause(paused);

		if(paused)
		{
			OverlayView overlay = UIManager.OpenView(typeof(OverlayView)) as OverlayView;
			overlay.ShowSpeechBubble(MonoSingleton<GameManager>.Instance.character.gameObject, turnMessage);
		}
		else
		{
			// The overlay closes only while it is still the current view; if another view opened
			// over it, the bubble stays.
			OverlayView overlay = UIManager.CurrentView as OverlayView;
			if(overlay != null)
			{
				overlay.HideSpeechBubble();
				UIManager.CloseView(overlay);
			}
		}
	}

	void Stop()
	{
		_running = false;
		MonoSingleton<InputManager>.Instance.Unregister(this);
	}

	public void OnPress(Vector2 pos)
	{
		if(!_running) return;

		bool wasPaused = _paused;
		if(wasPaused) SetPaused(false);

		// A tap before the pause takes this segment's turn: no pause for it then.
		_pausedOn = MonoSingleton<GameManager>.Instance.character.GetComponent<CharLifeCheck>().LastKnownSegment;

		if(OnPlayerTap != null) OnPlayerTap();

		// Only a press that ended a pause counts: with tutorialTurns 3, the third such press
		// finishes the tutorial.
		if(wasPaused && --_turnsLeft <= 0)
		{
			Stop();
			TutorialOn = false;
			Prefs.SaveAll();
			if(OnTutorialComplete != null) OnTutorialComplete();
		}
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
