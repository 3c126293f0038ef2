/*
 * Runs the game's states: PrepareGame lays a new level and runner and sets GameReady, BeginRun
 * turns ready into running, the runner's death ends the run, and pausing stops time. GameReady and
 * GameRunning are never both true; Paused only changes during a run or through PauseGame.
 */
using UnityEngine;

public class GameManager : MonoSingleton<GameManager>
{
	public static event System.Action OnGameReady;
	public static event System.Action OnGameStart;
	public static event System.Action OnGameEnd;

	public GameObject characterPrefab;

	public Character character;
	public Unlockable currentCharUnlockable;

	public bool GameReady { get; private set; }
	public bool GameRunning { get; private set; }
	public bool Paused { get; private set; }

	void Start()
	{
		Character.OnDeath += HandleOnDeath;
		PrepareGame();
	}

	void OnDestroy()
	{
		Character.OnDeath -= HandleOnDeath;
	}

	/// <summary>
	/// Shows the title screen over a new level with a new runner, wearing the current character.
	/// </summary>
	public void PrepareGame()
	{
		GameReady = false;
		GameRunning = false;
		Paused = false;
		Time.timeScale = 1f;

		UIManager.OpenView(typeof(PreGameView));
		MonoSingleton<ScoreManager>.Instance.ResetScore();

		if(character != null)
		{
			Destroy(character.gameObject);
		}

		// The level comes before the runner, whose spawn point is LevelBuilder.StartPosition.
		MonoSingleton<LevelBuilder>.Instance.BuildLevel();

		CollectionManager collectionManager = MonoSingleton<CollectionManager>.Instance;
		currentCharUnlockable = collectionManager.CurrentCharUnlockable;
		if(currentCharUnlockable == collectionManager.RandomUnlockable)
		{
			// The random entry picks anew each game among the unlocked characters that are
			// playable, so the gem multiplier is skipped.
			currentCharUnlockable = collectionManager.UnlockedList.FindAll(u => u.isPlayable).PickRandom();
		}

		character = Instantiate(characterPrefab, MonoSingleton<LevelBuilder>.Instance.StartPosition, Quaternion.identity).GetComponent<Character>();
		character.GetComponentInChildren<Animator>().gameObject.AddChild(currentCharUnlockable.modelPrefab);

		GameReady = true;
		if(OnGameReady != null) OnGameReady();
	}

	public void BeginRun()
	{
		if(!GameReady || GameRunning) return;

		Stats.Add(Stats.GAMES_PLAYED, 1);
		GameReady = false;
		GameRunning = true;
		character.BeginRun();

		if(OnGameStart != null) OnGameStart();
	}

	/// <summary>
	/// Stops or restarts time; pausing opens PauseView.
	/// </summary>
	public void PauseGame(bool pause)
	{
		Paused = pause;
		// A time scale of 0 freezes movement and anything waiting in scaled time; unpausing closes
		// no view here.
		Time.timeScale = pause ? 0f : 1f;

		if(pause)
		{
			UIManager.OpenView(typeof(PauseView));
		}
	}

	void HandleOnDeath(DeathType type)
	{
		// Only the first death of a run counts; later ones, or deaths outside a run, are ignored.
		if(!GameRunning) return;

		GameRunning = false;
		if(OnGameEnd != null) OnGameEnd();

		Persistence.SaveAll();
		UIManager.OpenView(typeof(GameOverView));
	}

	void OnApplicationPause(bool paused)
	{
		// Going to the background pauses only a running game that is not paused already.
		if(paused && GameRunning && !Paused)
		{
			PauseGame(true);
		}
	}
}
