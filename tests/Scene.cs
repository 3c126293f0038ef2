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
