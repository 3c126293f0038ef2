using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game's scene as the host does, with a save folder of its own.
/// </summary>
public static class Scene
{
	public static string Start(string saveFolder = null, int seed = 1)
	{
		Engine.Clear();
		UnityEngine.Random.InitState(seed);
		if(saveFolder == null)
		{
			saveFolder = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(saveFolder);
			Application.persistentDataPath = saveFolder;
			Prefs.DeleteAll();
			Engine.Clear();
		}
		Host.Start(saveFolder);
		return saveFolder;
	}

	public static string Do(params string[] commands)
	{
		string output = string.Empty;
		foreach(string command in commands)
		{
			output += Host.Execute(command);
		}
		return output;
	}

	/// <summary>
	/// The scene's active objects of the type.
	/// </summary>
	public static T[] All<T>() where T : Component
	{
		return System.Array.FindAll(Resources.FindObjectsOfTypeAll<T>(), c => c.gameObject.activeInHierarchy);
	}

	public static bool IsOpen<T>() where T : BaseView
	{
		return UnityEngine.Object.FindObjectOfType<T>() != null;
	}

	/// <summary>
	/// Steps frames until the condition holds, for at most the given seconds.
	/// </summary>
	public static bool RunUntil(Func<bool> condition, float seconds = 10f)
	{
		for(float t = 0; t < seconds; t += Engine.FrameTime)
		{
			if(condition()) return true;
			Engine.Step(Engine.FrameTime);
		}
		return condition();
	}
}

/// <summary>
/// The run, as a player plays it through the host.
/// </summary>
public static class Run
{
	public static Character Runner { get { return GameManager.Instance.character; } }

	public static Segment Segment { get { return Runner.GetComponent<CharLifeCheck>().LastKnownSegment; } }

	/// <summary>
	/// A new game on a level of the given segment kinds only, from its first segment.
	/// </summary>
	public static void NewGame(bool tutorial, params SegmentID[] kinds)
	{
		LevelBuilder builder = LevelBuilder.Instance;
		builder.startSegments = 0;
		builder.segmentPrefabs = System.Array.FindAll(builder.segmentPrefabs, p => System.Array.IndexOf(kinds, p.GetComponent<Segment>().id) >= 0);
		TutorialManager.Instance.TutorialOn = tutorial;
		GameManager.Instance.PrepareGame();
		Scene.Do("wait 0.1");
	}

	public static void Start()
	{
		Scene.Do("press PreGameView OnStartGameButtonPress");
	}

	/// <summary>
	/// A short run that falls at the first end, to the game over screen.
	/// </summary>
	public static GameOverView ToGameOver()
	{
		NewGame(false, SegmentID.Segment_Plain);
		Start();
		Scene.RunUntil(() => Scene.IsOpen<GameOverView>());
		return UnityEngine.Object.FindObjectOfType<GameOverView>();
	}

	/// <summary>
	/// Runs to the end of the runner's segment and taps there.
	/// </summary>
	public static void TurnAtEnd()
	{
		Segment segment = null;
		Scene.RunUntil(() => !Runner.Alive || ((segment = Segment) != null && segment.DistanceToEnd(Runner.transform.position) <= 0.1f));
		Scene.Do("tap");
		Scene.RunUntil(() => !Runner.Alive || Segment != segment);
	}
}
