using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// This class only saves and loads basic data types at the moment.
/// </summary>
public class Prefs : MonoSingleton<Prefs>, IPersistable
{
	/// <summary>
	/// _kvps is only the serialized copy of _prefs; both are static, so every instance shares one
	/// set of preferences.
	/// </summary>
	private static ListDictionary<string, object> _kvps = new ListDictionary<string, object>();
	private static Dictionary<string, object> _prefs = new Dictionary<string, object>();
	private static string fileName = "/Prefs.dat";
	
	#region Unity Functions (incl Event Hooks)
	private void Start()
	{
		Persistence.Register(this, Persistence.Priority.High);
	}
	#endregion

	#region Write/Read File
    /// <summary>
    /// Save the preferences to the prefs file on the disk.
    /// </summary>
    public void Save()
	{
		// Must run before serializing, or the file gets the previous snapshot instead of the
		// current _prefs.
		WritePrefsDictionaryToKVPList();
		
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create overwrites any existing file; fileName starts with a slash because it is
		// appended straight to the path.
		FileStream file = File.Create(Application.persistentDataPath + fileName);
		bf.Serialize(file, _kvps);
		file.Close();
	}
	
	/// <summary>
	/// Load the preferences from the prefs file on the disk.
	/// </summary>
	public void Load() 
	{
		if (File.Exists(Application.persistentDataPath + fileName)) 
		{
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream file = File.Open(Application.persistentDataPath + fileName, FileMode.Open))
			{
				// Replaces every in-memory preference, so values set before Load are lost; with no
				// file, _prefs is left as it is.
				_kvps = (ListDictionary<string, object>)bf.Deserialize(file);
			}
			WriteKVPListToPrefsDictionary();
		}
	}
	#endregion

	#region Read/Write _prefs using _kvps List.
	private void WriteKVPListToPrefsDictionary()
	{
		_prefs = _kvps.ToDictionary();
	}
	
	private void WritePrefsDictionaryToKVPList()
	{
		_kvps.Clear();
		foreach(KeyValuePair<string,object> kvp in _prefs)
		{
			_kvps.Add(kvp.Key, kvp.Value);
		}
	}
	#endregion

	#region Functions
	/// <summary>
	/// Set a preference.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public static void Set(string key, object value)
	{
		if(string.IsNullOrEmpty(key))
		{
			D.warn("Trying to set Prefs with null or empty key");
			return;
		}
		if(_prefs.ContainsKey(key))
		{
			_prefs[key] = value;
		}
		else
		{
			_prefs.Add(key, value);
		}
	}

	/// <summary>
	/// Set a boolean preference.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public static void SetBool(string key, bool value)
	{
		if(string.IsNullOrEmpty(key))
		{
			D.warn("Trying to set Prefs with null or empty key");
			return;
		}
		// Bools are stored as the ints 1 and 0, which GetBool relies on.
		Set(key, value ? 1 : 0);
	}

	/// <summary>
	/// Get a preference.
	/// </summary>
	/// <returns>Value or the default value if not set.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	public static object Get(string key, object defaultValue)
	{
		if(string.IsNullOrEmpty(key))
		{
			D.warn("Trying to get Prefs with null or empty key");
			// An empty key returns null rather than defaultValue.
			return null;
		}
		object val;
		if(!_prefs.TryGetValue(key, out val))
		{
			val = defaultValue;
		}
		return val;
	}

	/// <summary>
	/// Get a boolean preference.
	/// </summary>
	/// <returns>The bool.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	public static bool GetBool(string key, bool defaultValue = false)
	{
		if(string.IsNullOrEmpty(key))
		{
			D.warn("Trying to set Prefs with null or empty key");
			return false;
		}
		// The stored value must be a boxed int, as SetBool writes; any other type throws on this
		// unboxing cast.
		return (int)Get(key, defaultValue ? 1 : 0) == 1;
	}

	/// <summary>
	/// Get all keys of player preferences.
	/// </summary>
	/// <returns>A list of keys.</returns>
	/// <param name="substring">Substring.</param>
	public static List<string> GetAllKeys(string substring = null)
	{
		if(string.IsNullOrEmpty(substring))
			return _prefs.Keys.ToList();
		else
			return _prefs.Keys.ToList().FindAll(k => k.Contains(substring));
	}

	/// <summary>
	/// Save all preferences to disk
	/// </summary>
	public static void SaveAll()
	{
		Instance.Save();
	}

	/// <summary>
	/// Deletes all preferences.
	/// </summary>
	public static void DeleteAll()
	{
		_prefs.Clear();
		// The cleared set is written to disk at once, not on the next save.
		SaveAll();
	}
	#endregion
}
