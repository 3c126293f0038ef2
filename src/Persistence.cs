using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads each registered IPersistable at once, and saves them all, higher priority first, when the
/// app goes to the background or quits.
/// </summary>
public class Persistence : MonoSingleton<Persistence>
{
	public enum Priority
	{
		Low,
		Medium,
		High
	}

	static List<KeyValuePair<IPersistable, Priority>> _registered = new List<KeyValuePair<IPersistable, Priority>>();

	public static void Register(IPersistable persistable, Priority priority)
	{
		_registered.RemoveAll(entry => entry.Key == persistable || (entry.Key is Object && (Object)entry.Key == null));
		_registered.Add(new KeyValuePair<IPersistable, Priority>(persistable, priority));

		// Made now, so that it hears the app's pause and quit, even after a load that fails.
		Instance.enabled = true;
		persistable.Load();
	}

	public static void SaveAll()
	{
		_registered.RemoveAll(entry => entry.Key is Object && (Object)entry.Key == null);
		_registered.Sort((a, b) => b.Value.CompareTo(a.Value));
		foreach(var entry in _registered)
		{
			entry.Key.Save();
		}
	}

	void OnApplicationPause(bool paused)
	{
		if(paused) SaveAll();
	}

	void OnApplicationQuit()
	{
		SaveAll();
	}
}
