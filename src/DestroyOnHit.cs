/*
 * On a trigger or collision with an object on the chosen layers, removes the other object, this
 * one, or both. An object spawned from the pool named "Pool" is despawned back to it; any other
 * object is destroyed.
 */
using UnityEngine;
using PathologicalGames;

[RequireComponent (typeof(Collider))]
public class DestroyOnHit : MonoBehaviour
{
	public LayerMask layers;
	public bool destroyOffender = false;
	public bool destroySelf = true; 

	void OnTriggerEnter (Collider col)
	{
		HandleCollision(col);
	}

	void OnCollisionEnter (Collision col)
	{
		HandleCollision(col.collider);
	}

	void HandleCollision(Collider col)
	{
		if(layers.HasLayer(col.gameObject.layer))
		{
			if(destroyOffender)
			{
				DestroyObject(col.transform);
			}
			if(destroySelf)
			{
				DestroyObject(transform);
			}
		}
	}

	void DestroyObject(Transform trans)
	{
		// Requires PoolManager to hold a pool named "Pool".
		if(PoolManager.Pools["Pool"].IsSpawned(trans))
		{
			PoolManager.Pools["Pool"].Despawn(trans);
		} else {
			Destroy(trans.gameObject);
		}
	}
}
