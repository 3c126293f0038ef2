// Stand-in for the PathologicalGames pool manager (an outside package, not that package itself): a
// small working pool with only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	/// <summary>
	/// Registers itself under poolName. Spawn reuses a despawned copy of the prefab or instantiates
	/// one under the pool, activates it and broadcasts OnSpawned; Despawn broadcasts OnDespawned,
	/// deactivates it and keeps it for reuse.
	/// </summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "Pool";

		Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
		List<Transform> _spawned = new List<Transform>();
		List<Transform> _despawned = new List<Transform>();

		void Awake()
		{
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			if(PoolManager.Pools.ContainsKey(poolName) && PoolManager.Pools[poolName] == this) PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, prefab.localPosition, prefab.localRotation);
		}

		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
		{
			Transform instance = _despawned.Find(t => t != null && _prefabOf[t] == prefab);
			if(instance != null)
			{
				_despawned.Remove(instance);
			}
			else
			{
				instance = Instantiate(prefab.gameObject).transform;
				instance.name = prefab.name + (_prefabOf.Count + 1).ToString("000");
				instance.parent = transform;
				_prefabOf[instance] = prefab;
			}
			instance.position = position;
			instance.rotation = rotation;
			_spawned.Add(instance);
			instance.gameObject.SetActive(true);
			instance.gameObject.BroadcastMessage("OnSpawned", this);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			if(!_spawned.Remove(instance)) return;
			instance.gameObject.BroadcastMessage("OnDespawned", this);
			instance.gameObject.SetActive(false);
			_despawned.Add(instance);
		}

		public bool IsSpawned(Transform instance)
		{
			return _spawned.Contains(instance);
		}
	}
}
